// Stand-in for LeanTween (DentedPixel's tween library, outside code that no registry serves): scaleX/scaleY tween an
// object's local scale over time, driven by the engine's frames; setLoopPingPong makes the tween go back and forth.
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	private static LeanTween runner;

	public static LTDescr scaleX(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(gameObject, 0, to, time));
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		return Add(new LTDescr(gameObject, 1, to, time));
	}

	private static LTDescr Add(LTDescr tween)
	{
		if (runner == null)
		{
			runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		tweens.Add(tween);
		return tween;
	}

	private void Update()
	{
		tweens.RemoveAll((LTDescr t) => !t.Step(Time.deltaTime));
	}
}

public class LTDescr
{
	private readonly GameObject target;

	private readonly int axis;

	private readonly float from;

	private readonly float to;

	private readonly float time;

	private float passed;

	private bool pingPong;

	internal LTDescr(GameObject target, int axis, float to, float time)
	{
		this.target = target;
		this.axis = axis;
		this.to = to;
		this.time = time;
		from = axis == 0 ? target.transform.localScale.x : target.transform.localScale.y;
	}

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	// Moves the scale on; false once the tween is over or its object is gone.
	internal bool Step(float dt)
	{
		if (target == null)
		{
			return false;
		}
		passed += dt;
		float t = time > 0f ? passed / time : 1f;
		if (pingPong)
		{
			t %= 2f;
			t = t > 1f ? 2f - t : t;
		}
		float v = Mathf.Lerp(from, to, t);
		Vector3 s = target.transform.localScale;
		target.transform.localScale = axis == 0 ? new Vector3(v, s.y, s.z) : new Vector3(s.x, v, s.z);
		return pingPong || passed < time;
	}
}
