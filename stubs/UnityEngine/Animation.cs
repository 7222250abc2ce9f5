// Stand-in for Unity's engine (UnityEngine.dll): Animator parameters and current state, legacy Animation, clips and events.
// Nothing is drawn; a state's normalizedTime advances with scaled time over its clip's length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animator : Behaviour, IMoving, ICloneState
	{
		private Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		private string m_State = "Idle";

		private float m_StateTime;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetBool(string name, bool value) => m_Parameters[name] = value;

		public void SetFloat(string name, float value) => m_Parameters[name] = value;

		/// <summary>
		/// In this stub, dampTime and deltaTime are ignored and the value is set at once, whereas
		/// Unity eases the parameter toward it over dampTime.
		/// </summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime) => m_Parameters[name] = value;

		/// <summary>
		/// The trigger is stored as true and nothing here resets it, whereas Unity clears a trigger
		/// once a transition consumes it.
		/// </summary>
		public void SetTrigger(string name) => m_Parameters[name] = true;

		public bool GetBool(string name) => m_Parameters.TryGetValue(name, out object v) && v is bool b && b;

		// The state the host's animation graph is in; it starts from the beginning.
		public void Play(string stateName)
		{
			m_State = stateName;
			m_StateTime = 0f;
		}

		private float Length
		{
			get
			{
				AnimationClip clip = runtimeAnimatorController?.Clip(m_State);
				return clip != null && clip.length > 0f ? clip.length : 1f;
			}
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(m_State, m_StateTime / Length);

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			AnimationClip clip = runtimeAnimatorController?.Clip(m_State) ?? new AnimationClip { name = m_State };
			return new AnimatorClipInfo[1] { new AnimatorClipInfo(clip) };
		}

		void IMoving.Move(float dt)
		{
			if (enabled)
			{
				m_StateTime += dt * speed;
			}
		}

		void ICloneState.AfterClone()
		{
			m_Parameters = new Dictionary<string, object>(m_Parameters);
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string m_Name;

		public AnimatorStateInfo(string name, float normalizedTime)
		{
			m_Name = name;
			this.normalizedTime = normalizedTime;
		}

		public float normalizedTime { get; }

		public bool IsName(string name) => m_Name == name;
	}

	public struct AnimatorClipInfo
	{
		public AnimatorClipInfo(AnimationClip clip)
		{
			this.clip = clip;
		}

		public AnimationClip clip { get; }
	}

	public class RuntimeAnimatorController : Object
	{
		private readonly List<AnimationClip> m_Clips = new List<AnimationClip>();

		public AnimationClip[] animationClips => m_Clips.ToArray();

		// The host names the controller's clips.
		public RuntimeAnimatorController(params AnimationClip[] clips)
		{
			m_Clips.AddRange(clips);
		}

		internal AnimationClip Clip(string name) => m_Clips.Find((AnimationClip c) => c.name == name);
	}

	public sealed class AnimationClip : Motion
	{
		private readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; } = 1f;

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set
			{
				m_Events.Clear();
				m_Events.AddRange(value);
			}
		}

		public void AddEvent(AnimationEvent evt) => m_Events.Add(evt);
	}

	public sealed class AnimationEvent
	{
		public string functionName { get; set; }

		public string stringParameter { get; set; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => m_States.TryGetValue(name, out AnimationState s) ? s : null;

		// The host adds the clips an Animation component plays.
		public void AddClip(AnimationClip clip, string newName) => m_States[newName] = new AnimationState();

		public IEnumerator GetEnumerator() => m_States.Values.GetEnumerator();
	}

	public sealed class AnimationState : TrackedReference
	{
		public float speed { get; set; } = 1f;
	}
}
