// Stand-in for Unity's engine (UnityEngine.dll): the player loop behind the scripts (messages, frames, coroutines,
// Invoke, Destroy, Instantiate, scene loading). The host side that drives it is EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		private class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Rate;
		}

		private const float Epsilon = 0.0001f;

		private static readonly List<GameObject> s_Objects = new List<GameObject>();

		private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

		private static readonly List<Invocation> s_Invokes = new List<Invocation>();

		private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();

		private static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static bool BuildingPrefab;

		private static int s_Deferring;

		internal static void Register(GameObject go)
		{
			if (!go.m_IsPrefab)
			{
				s_Objects.Add(go);
			}
		}

		internal static IEnumerable<GameObject> Objects() => s_Objects.Where((GameObject g) => !g.m_Destroyed).ToArray();

		internal static IEnumerable<Object> Live(Type type)
		{
			foreach (GameObject g in Objects())
			{
				if (!g.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(g))
				{
					yield return g;
				}
				foreach (Component c in g.m_Components.ToArray())
				{
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
					{
						yield return c;
					}
				}
			}
		}

		private static IEnumerable<MonoBehaviour> Behaviours(GameObject g) => g.m_Components.OfType<MonoBehaviour>().Where((MonoBehaviour m) => !m.m_Destroyed).ToArray();

		internal static void Added(Component c)
		{
			if (s_Deferring == 0 && c is MonoBehaviour m && !c.m_GameObject.m_IsPrefab && c.m_GameObject.activeInHierarchy)
			{
				Wake(m);
			}
		}

		private static void Wake(MonoBehaviour m)
		{
			if (!m.m_Awoken)
			{
				m.m_Awoken = true;
				Call(m, "Awake");
			}
			if (m.enabled && !m.m_Destroyed)
			{
				Call(m, "OnEnable");
			}
		}

		// Awake and OnEnable for the active scripts of objects built in one go (a scene or an Instantiate).
		private static void WakeAll(IEnumerable<GameObject> objects)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (g.activeInHierarchy && !g.m_Destroyed)
				{
					foreach (MonoBehaviour m in Behaviours(g))
					{
						Wake(m);
					}
				}
			}
		}

		private static List<GameObject> Hierarchy(GameObject g)
		{
			List<GameObject> list = new List<GameObject> { g };
			foreach (Transform c in g.transform.m_Children.ToArray())
			{
				list.AddRange(Hierarchy(c.gameObject));
			}
			return list;
		}

		internal static void ActiveChanged(GameObject g, bool was)
		{
			if (g.m_IsPrefab || s_Deferring > 0 || g.activeInHierarchy == was)
			{
				return;
			}
			Toggle(g, !was);
		}

		// OnEnable/OnDisable down the hierarchy, skipping the parts that stay inactive by themselves.
		private static void Toggle(GameObject d, bool now)
		{
			foreach (MonoBehaviour m in Behaviours(d))
			{
				if (now)
				{
					Wake(m);
				}
				else
				{
					if (m.enabled && m.m_Awoken)
					{
						Call(m, "OnDisable");
					}
					s_Coroutines.RemoveAll((Coroutine co) => co.m_Owner == m);
				}
			}
			foreach (Transform c in d.transform.m_Children.ToArray())
			{
				if (c.gameObject.m_ActiveSelf)
				{
					Toggle(c.gameObject, now);
				}
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!s_Methods.TryGetValue((type, name), out MethodInfo mi))
			{
				for (Type t = type; t != null && mi == null; t = t.BaseType)
				{
					mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault((MethodInfo x) => x.Name == name && x.GetParameters().Length <= 1);
				}
				s_Methods[(type, name)] = mi;
			}
			return mi;
		}

		// A message to one script: the method by name, private ones too; an exception is logged, as Unity does.
		internal static object Call(MonoBehaviour m, string name, object arg = null)
		{
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null)
			{
				return null;
			}
			try
			{
				object result = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new object[1] { arg });
				if (result is IEnumerator routine && (name == "Start" || name == "Awake"))
				{
					StartCoroutine(m, routine);
				}
				return result;
			}
			catch (TargetInvocationException e)
			{
				EngineHost.Fail(m, name, e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Owner = owner };
			if (routine == null)
			{
				co.m_Done = true;
				return co;
			}
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					EngineHost.Fail(co.m_Owner, "coroutine", e);
					more = false;
					co.m_Stack.Clear();
				}
				if (!more)
				{
					if (co.m_Stack.Count > 0)
					{
						co.m_Stack.Pop();
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Waiting = y;
				co.m_WakeFrame = Time.frameCount + 1;
				co.m_WakeTime = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0f;
				return;
			}
			co.m_Done = true;
			s_Coroutines.Remove(co);
		}

		private static bool Ready(Coroutine co)
		{
			if (Time.frameCount < co.m_WakeFrame)
			{
				return false;
			}
			switch (co.m_Waiting)
			{
			case WaitForSeconds _:
				return Time.time + Epsilon >= co.m_WakeTime;
			case Coroutine inner:
				return inner.m_Done;
			case AsyncOperation op:
				return op.isDone;
			default:
				// Any other yield resumes on the next frame. In Unity, WaitForEndOfFrame resumes
				// at the end of the same frame.
				return true;
			}
		}

		internal static void Invoke(MonoBehaviour m, string name, float time, float rate)
		{
			s_Invokes.Add(new Invocation { Owner = m, Method = name, Time = Time.time + time, Rate = rate });
		}

		internal static void CancelInvoke(MonoBehaviour m, string name)
		{
			s_Invokes.RemoveAll((Invocation i) => i.Owner == m && i.Method == name);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
			{
				return;
			}
			if (obj is GameObject g)
			{
				List<GameObject> all = Hierarchy(g);
				foreach (GameObject d in all)
				{
					foreach (MonoBehaviour m in Behaviours(d))
					{
						if (d.activeInHierarchy && m.enabled && m.m_Awoken)
						{
							Call(m, "OnDisable");
						}
						if (m.m_Awoken)
						{
							Call(m, "OnDestroy");
						}
					}
				}
				g.transform.parent?.m_Children.Remove(g.transform);
				foreach (GameObject d in all)
				{
					d.m_Destroyed = true;
					foreach (Component c in d.m_Components)
					{
						c.m_Destroyed = true;
					}
					s_Objects.Remove(d);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform)
				{
					return;
				}
				if (c is MonoBehaviour m && m.m_Awoken)
				{
					if (m.enabled && c.m_GameObject.activeInHierarchy)
					{
						Call(m, "OnDisable");
					}
					Call(m, "OnDestroy");
				}
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
			}
			else
			{
				obj.m_Destroyed = true;
			}
			s_Coroutines.RemoveAll((Coroutine co) => co.m_Owner.m_Destroyed);
			s_Invokes.RemoveAll((Invocation i) => i.Owner.m_Destroyed);
		}

		// Unity's Instantiate: the whole hierarchy with its components and field values, references into the copy remapped.
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			s_Deferring++;
			GameObject root;
			try
			{
				root = CloneObject(source, null, map);
				root.m_Name = source.m_Name + "(Clone)";
				root.transform.position = source.transform.position;
				root.transform.rotation = source.transform.rotation;
				foreach (Component c in map.Values.OfType<Component>())
				{
					Remap(c, map);
				}
			}
			finally
			{
				s_Deferring--;
			}
			WakeAll(Hierarchy(root));
			return map[original];
		}

		private static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = source.transform is RectTransform ? new GameObject(source.m_Name, typeof(RectTransform)) : new GameObject(source.m_Name);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			if (source.transform is RectTransform r)
			{
				RectTransform rc = (RectTransform)copy.transform;
				// Only anchors and size are carried over, with the local transform below. Unity's
				// Instantiate copies the whole RectTransform, pivot included.
				rc.anchorMin = r.anchorMin;
				rc.anchorMax = r.anchorMax;
				rc.sizeDelta = r.sizeDelta;
			}
			if (parent != null)
			{
				copy.transform.SetParent(parent);
			}
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.m_Components.ToArray())
			{
				if (c is Transform || c.m_Destroyed)
				{
					continue;
				}
				// A memberwise copy carries every field, private unserialized ones included.
				// Unity's Instantiate copies only serialized fields and leaves the others at their
				// initial values.
				Component cc = (Component)s_MemberwiseClone.Invoke(c, null);
				cc.m_GameObject = copy;
				cc.m_Destroyed = false;
				if (cc is MonoBehaviour m)
				{
					m.m_Awoken = false;
					m.m_Started = false;
				}
				(cc as ICloneState)?.AfterClone();
				copy.m_Components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_Children.ToArray())
			{
				CloneObject(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		private static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// Only MonoBehaviour fields are remapped, and only direct references, arrays and
			// generic lists. Unity also remaps references held by built-in components and by
			// nested serializable objects.
			if (!(c is MonoBehaviour))
			{
				return;
			}
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o)
					{
						f.SetValue(c, map.TryGetValue(o, out Object n) ? n : o);
					}
					else if (v is Array a)
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
						{
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne))
							{
								na.SetValue(ne, i);
							}
						}
						f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list)
						{
							nl.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
						}
						f.SetValue(c, nl);
					}
				}
			}
		}

		internal static void Step(float frame)
		{
			Time.frameCount++;
			Time.deltaTime = frame * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (GameObject g in Objects())
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						(c as IMoving)?.Move(Time.deltaTime);
					}
				}
			}
			List<MonoBehaviour> all = Objects().SelectMany(Behaviours).ToList();
			foreach (MonoBehaviour m in all)
			{
				if (Runs(m) && !m.m_Started)
				{
					m.m_Started = true;
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in all)
			{
				if (Runs(m) && m.m_Started)
				{
					Call(m, "Update");
				}
			}
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (Time.time + Epsilon >= i.Time && s_Invokes.Contains(i) && !i.Owner.m_Destroyed)
				{
					if (i.Rate > 0f)
					{
						i.Time += i.Rate;
					}
					else
					{
						s_Invokes.Remove(i);
					}
					Call(i.Owner, i.Method);
				}
			}
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (s_Coroutines.Contains(co) && Ready(co))
				{
					Advance(co);
				}
			}
			foreach (MonoBehaviour m in all)
			{
				if (Runs(m) && m.m_Started)
				{
					Call(m, "LateUpdate");
				}
			}
			foreach (KeyValuePair<Object, float> d in s_Destroys.ToArray())
			{
				if (Time.time + Epsilon >= d.Value)
				{
					s_Destroys.Remove(d);
					DestroyNow(d.Key);
				}
			}
		}

		private static bool Runs(MonoBehaviour m) => !m.m_Destroyed && m.m_Awoken && m.enabled && m.m_GameObject.activeInHierarchy;

		// Ends every scene object, then builds the next scene and wakes it as Unity's scene load does.
		internal static void LoadScene(Action build)
		{
			// Every root object is destroyed, whereas Unity keeps objects marked DontDestroyOnLoad
			// across a scene load.
			foreach (GameObject g in Objects().Where((GameObject o) => o.transform.parent == null))
			{
				DestroyNow(g);
			}
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Deferring++;
			try
			{
				build();
			}
			finally
			{
				s_Deferring--;
			}
			WakeAll(s_Objects);
		}

		internal static void Clear()
		{
			LoadScene(delegate
			{
			});
			Time.time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
		}
	}

	// Engine parts that move on their own each frame (NavMeshAgent, Rigidbody).
	internal interface IMoving
	{
		void Move(float dt);
	}

	// Engine parts whose state is deeper than their fields (Animator's parameters).
	internal interface ICloneState
	{
		void AfterClone();
	}
}
