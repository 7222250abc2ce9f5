// Stand-in for Unity's engine (UnityEngine.dll): MonoBehaviour with coroutines and Invoke in scaled time, and Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;

		internal bool m_Started;

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);

		public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public Coroutine StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;

		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();

		internal float m_WakeTime;

		internal int m_WakeFrame;

		internal object m_Waiting;

		internal bool m_Done;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int m_DoneFrame;

		public bool isDone => Time.frameCount >= m_DoneFrame;
	}

	public class Time
	{
		private static float s_TimeScale = 1f;

		public static float deltaTime { get; internal set; }

		public static float time { get; internal set; }

		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}
	}
}
