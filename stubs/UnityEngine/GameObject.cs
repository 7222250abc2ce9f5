// Stand-in for Unity's engine (UnityEngine.dll): GameObject, Component and Behaviour with tags, layers, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();

		internal bool m_ActiveSelf = true;

		internal bool m_IsPrefab;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			m_Name = name;
			m_IsPrefab = Engine.BuildingPrefab;
			AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			Engine.Register(this);
			foreach (Type t in components)
			{
				if (t != typeof(RectTransform))
				{
					AddComponent(t);
				}
			}
		}

		public Transform transform { get; internal set; }

		public GameObject gameObject => this;

		/// <summary>
		/// Any int is kept, where Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }

		public string tag { get; set; } = "Untagged";

		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.ActiveChanged(this, was);
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			if (c is Transform t)
			{
				Transform old = transform;
				if (old != null)
				{
					t.CopyFrom(old);
					m_Components.Remove(old);
				}
				transform = t;
				m_Components.Insert(0, t);
				return t;
			}
			m_Components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public Component GetComponent(Type type) => m_Components.FirstOrDefault((Component c) => type.IsInstanceOfType(c) && !c.m_Destroyed);

		/// <summary>
		/// A tag that no active object carries gives null, and so does a tag that was never
		/// defined, for which Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects().FirstOrDefault((GameObject g) => g.tag == tag && g.activeInHierarchy);

		// Unity's message call, by method name on every script of the object; the host fires animation events with it.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in m_Components.ToArray())
			{
				if (c is MonoBehaviour m && !m.m_Destroyed)
				{
					Engine.Call(m, methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public Transform transform => m_GameObject.transform;

		public GameObject gameObject => m_GameObject;

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();

		public Component GetComponent(Type type) => m_GameObject.GetComponent(type);

		public bool CompareTag(string tag) => m_GameObject.tag == tag;
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				if (this is MonoBehaviour m && m.m_Awoken && m_GameObject.activeInHierarchy)
				{
					Engine.Call(m, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}
}
