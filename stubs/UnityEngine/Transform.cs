// Stand-in for Unity's engine (UnityEngine.dll): the transform hierarchy with world and local position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		private Vector3 m_LocalPosition;

		private Quaternion m_LocalRotation = Quaternion.identity;

		private Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

		private Transform m_Parent;

		internal List<Transform> m_Children = new List<Transform>();

		internal void CopyFrom(Transform t)
		{
			m_LocalPosition = t.m_LocalPosition;
			m_LocalRotation = t.m_LocalRotation;
			m_LocalScale = t.m_LocalScale;
			m_Parent = t.m_Parent;
			m_Children = t.m_Children;
			if (m_Parent != null)
			{
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(t)] = this;
			}
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set { m_LocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		/// <summary>
		/// Multiplies the scales along the parent chain without regard to rotation, unlike Unity,
		/// whose lossyScale takes rotated, skewed hierarchies into account.
		/// </summary>
		internal Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.position + m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, m_LocalPosition); }
			set
			{
				if (m_Parent == null)
				{
					m_LocalPosition = value;
					return;
				}
				Vector3 s = m_Parent.lossyScale;
				Vector3 p = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
				m_LocalPosition = new Vector3(s.x == 0f ? 0f : p.x / s.x, s.y == 0f ? 0f : p.y / s.y, s.z == 0f ? 0f : p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_LocalRotation.eulerAngles; }
			set { m_LocalRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value); }
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value); }
		}

		public int childCount => m_Children.Count;

		public Transform GetChild(int index) => m_Children[index];

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.m_Children.Find((Transform c) => c.name == part);
				if (t == null)
				{
					return null;
				}
			}
			return t;
		}

		// Keeps the world position, rotation and scale, as Unity's parent setter does.
		public void SetParent(Transform p)
		{
			if (p == m_Parent)
			{
				return;
			}
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			position = pos;
			rotation = rot;
			Vector3 s = p == null ? new Vector3(1f, 1f, 1f) : p.lossyScale;
			m_LocalScale = new Vector3(s.x == 0f ? 0f : scale.x / s.x, s.y == 0f ? 0f : scale.y / s.y, s.z == 0f ? 0f : scale.z / s.z);
			Engine.ActiveChanged(gameObject, was);
		}

		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position)
			{
				rotation = Quaternion.LookRotation(worldPosition - position);
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(xAngle, yAngle, zAngle);
			rotation = relativeTo == Space.Self ? rotation * q : q * rotation;
		}

		public void Translate(Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public IEnumerator GetEnumerator() => m_Children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; }

		public Vector2 anchorMax { get; set; }

		public Vector2 sizeDelta { get; set; }
	}

	public sealed class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			// There is no perspective projection or viewport here, unlike Unity, which projects
			// through the camera: a point's camera-space x and y become pixel offsets from the
			// screen centre, one unit per pixel, and depth is dropped.
			Vector3 p = cam == null ? worldPoint : Quaternion.Inverse(cam.transform.rotation) * (worldPoint - cam.transform.position);
			return new Vector2(Screen.width / 2f + p.x, Screen.height / 2f + p.y);
		}
	}
}
