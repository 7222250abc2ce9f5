// Stand-in for Unity's engine (UnityEngine.dll): colliders, contacts, Rigidbody movement and ray/sphere queries against
// the active colliders' positions. Unity's physics solver is not rebuilt: contacts are delivered by EngineHost.Contact.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		Acceleration,
		Impulse,
		VelocityChange
	}

	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		// How far the collider reaches from its object's position, before scaling.
		internal virtual float Reach => 0.5f;

		internal float WorldReach
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return Reach * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public class Collision
	{
		private readonly Collider m_Collider;

		internal Collision(Collider other)
		{
			m_Collider = other;
		}

		public Collider collider => m_Collider;

		public GameObject gameObject => m_Collider.gameObject;

		public Transform transform => m_Collider.transform;
	}

	public class Rigidbody : Component, IMoving
	{
		/// <summary>
		/// Gravity is fixed at this value here, unlike Unity, which takes it from Physics.gravity,
		/// a setting scripts can change.
		/// </summary>
		private const float Gravity = -9.81f;

		public Vector3 velocity { get; set; }

		public bool isKinematic { get; set; }

		public bool useGravity { get; set; } = true;

		void IMoving.Move(float dt)
		{
			if (isKinematic)
			{
				return;
			}
			if (useGravity)
			{
				velocity += new Vector3(0f, Gravity * dt, 0f);
			}
			transform.position += velocity * dt;
		}

		// The push of an explosion: away from its centre, weaker with distance, nothing past its radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
			{
				return;
			}
			Vector3 d = transform.position - explosionPosition;
			float dist = d.magnitude;
			if (dist > explosionRadius)
			{
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			// Here upwardsModifier is added to the push direction, unlike Unity, which lowers the
			// apparent explosion centre by that amount instead.
			Vector3 dir = (d.normalized + new Vector3(0f, upwardsModifier, 0f)).normalized;
			// The mode argument is ignored and mass plays no part, unlike Unity, where the force
			// mode decides whether mass and the time step scale the push.
			velocity += dir * (explosionForce * falloff * Time.deltaTime);
		}
	}

	public class Physics
	{
		private static IEnumerable<Collider> Active() => Object.FindObjectsOfType<Collider>().Where((Collider c) => c.enabled);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
		}

		// The nearest collider whose reach the ray enters within maxDistance (one the ray starts inside is not hit).
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			hitInfo = default(RaycastHit);
			float best = float.PositiveInfinity;
			foreach (Collider c in Active())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
				{
					continue;
				}
				Vector3 oc = c.transform.position - ray.origin;
				float r = c.WorldReach;
				if (oc.magnitude <= r)
				{
					continue;
				}
				float along = Vector3.Dot(oc, ray.direction);
				float off2 = oc.magnitude * oc.magnitude - along * along;
				if (along < 0f || off2 > r * r)
				{
					continue;
				}
				float dist = along - (float)System.Math.Sqrt(r * r - off2);
				if (dist <= maxDistance && dist < best)
				{
					best = dist;
					// Only collider is filled in, and queryTriggerInteraction is ignored so
					// triggers are always hit, unlike Unity, which also reports point, normal and
					// distance.
					hitInfo = new RaycastHit { collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
		{
			return Active().Where((Collider c) => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(c.transform.position, position) <= radius + c.WorldReach).ToArray();
		}
	}
}
