// Stand-in for Unity's engine (UnityEngine.dll): logging, application, screen, input, PlayerPrefs, Resources, sound,
// effects, renderers, the camera and the social platform. Nothing is drawn or heard; each keeps the state scripts read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Logged(message?.ToString());
		}

		/// <summary>
		/// Goes to the same console list as Log, with nothing to mark it as an error the way
		/// Unity's console does.
		/// </summary>
		public static void LogError(object message) => Log(message);

		/// <summary>
		/// Draws nothing, whereas Unity shows the line in the editor's Scene view; DrawRay below is
		/// empty too.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
		{
		}
	}

	public sealed class Application
	{
		public static void Quit()
		{
			EngineHost.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public sealed class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720, where Unity reports the size of the actual window.
		/// </summary>
		public static int width => 1280;

		public static int height => 720;
	}

	public sealed class Input
	{
		/// <summary>
		/// A button name that was never set up gives false here, where Unity throws an
		/// ArgumentException.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => EngineHost.s_Pressed.Contains(buttonName);
	}

	// Keyed values kept across scene loads; written to a file when the host names one.
	public class PlayerPrefs
	{
		private static readonly Dictionary<string, string> s_Values = new Dictionary<string, string>();

		private static string s_File;

		internal static void Open(string file)
		{
			s_Values.Clear();
			s_File = file;
			if (file != null && File.Exists(file))
			{
				foreach (string line in File.ReadAllLines(file))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
					{
						s_Values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
		}

		private static void Set(string key, string value)
		{
			s_Values[key] = value;
			if (s_File != null)
			{
				File.WriteAllLines(s_File, s_Values.Select((KeyValuePair<string, string> kv) => kv.Key + "\t" + kv.Value));
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => s_Values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

		public static float GetFloat(string key, float defaultValue = 0f) => s_Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;

		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

		public static string GetString(string key, string defaultValue = "") => s_Values.TryGetValue(key, out string v) ? v : defaultValue;

		public static void SetString(string key, string value) => Set(key, value);
	}

	public sealed class Resources
	{
		public static Object Load(string path) => EngineHost.s_Assets.TryGetValue(path, out Object o) ? o : null;

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Load(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioSource : AudioBehaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Stays true until Stop, since no clip ever ends here, where Unity's turns false once the
		/// clip finishes.
		/// </summary>
		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play(bool withChildren = true) => isPlaying = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Material material { get; set; } = new Material();
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class Camera : Behaviour
	{
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault((Camera c) => c.CompareTag("MainCamera") && c.enabled);

		public float fieldOfView { get; set; } = 60f;

		public float[] layerCullDistances { get; set; } = new float[32];
	}

	public static class Social
	{
		private sealed class LocalUser : ILocalUser
		{
			public bool authenticated => false;
		}

		public static ILocalUser localUser { get; } = new LocalUser();

		// No platform is signed in here, so a score is never posted.
		public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public class SceneManager
	{
		// Like Unity, the scene changes at the end of the current frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The mode is ignored, so Additive replaces the scene as Single does, where Unity
			// keeps the open scene loaded.
			EngineHost.RequestScene(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			EngineHost.RequestScene(sceneName);
			return new AsyncOperation { m_DoneFrame = Time.frameCount + 1 };
		}
	}
}

namespace UnityEngine.AI
{
	// Walks straight to its destination at its speed; the baked navigation mesh is not rebuilt.
	public sealed class NavMeshAgent : Behaviour, IMoving
	{
		private Vector3? m_Destination;

		public float speed { get; set; } = 3.5f;

		public bool isStopped { get; set; }

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			return true;
		}

		[Obsolete("Set isStopped to true instead.")]
		public void Stop()
		{
			isStopped = true;
		}

		void IMoving.Move(float dt)
		{
			if (!enabled || isStopped || !m_Destination.HasValue)
			{
				return;
			}
			Vector3 to = m_Destination.Value;
			Vector3 from = transform.position;
			transform.position = Vector3.MoveTowards(from, to, speed * dt);
			Vector3 flat = new Vector3(to.x - from.x, 0f, to.z - from.z);
			if (flat.magnitude > 0.01f)
			{
				transform.rotation = Quaternion.LookRotation(flat);
			}
		}
	}

	public static class NavMeshBuilder
	{
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UnityEngine.EventSystems.UIBehaviour
	{
	}

	public class MaskableGraphic : Graphic
	{
	}

	public class Selectable : UnityEngine.EventSystems.UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// Any value is kept, where Unity clamps it to the slider's minValue and maxValue.
		/// </summary>
		public virtual float value { get; set; }
	}

	public class Image : MaskableGraphic
	{
		private float m_FillAmount = 1f;

		public Sprite sprite { get; set; }

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
	}
}
