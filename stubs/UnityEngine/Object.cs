// Stand-in for Unity's engine (UnityEngine.dll): object lifetime, Instantiate with its reference remapping, and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;

		internal string m_Name = "";

		public string name
		{
			get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set
			{
				if (this is Component c && c.m_GameObject != null)
				{
					c.m_GameObject.m_Name = value;
				}
				else
				{
					m_Name = value;
				}
			}
		}

		internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.m_Destroyed;

		public static implicit operator bool(Object exists) => Alive(exists);

		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, null))
			{
				return !Alive(y);
			}
			if (ReferenceEquals(y, null))
			{
				return !Alive(x);
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public override bool Equals(object other) => other is Object o ? this == o : (other == null && !Alive(this));

		/// <summary>
		/// Hashes by reference here; Unity's GetHashCode returns the object's instance ID.
		/// </summary>
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		/// <summary>
		/// Uses the short type name, so a GameObject prints as "name (GameObject)"; Unity prints
		/// the namespaced type, as in "name (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";

		// Destroyed at the end of the frame in which t scaled seconds have passed.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (Alive(obj))
			{
				Engine.ScheduleDestroy(obj, t);
			}
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = copy is GameObject g ? g.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		public static Object FindObjectOfType(Type type) => Engine.Live(type).FirstOrDefault();

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live(typeof(T)).Cast<T>().ToArray();
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference exists) => exists != null;
	}

	public class Motion : Object
	{
	}

	public sealed class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color { get; set; }
	}
}
