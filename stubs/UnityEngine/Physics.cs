// Stand-in for the Unity engine: physics without a solver. A collider is the box its transform gives
// (BoxCollider: center and size, times lossyScale). Rigidbodies move each fixed step under their
// velocity, gravity and forces; when two colliders start to overlap and one has a Rigidbody, both get
// OnTriggerEnter (either is a trigger) or OnCollisionEnter. Bodies pass through each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		internal Vector3 WorldCenter { get { return transform.TransformPoint(LocalCenter); } }
		internal Vector3 HalfExtents
		{
			get
			{
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale) * 0.5f;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}
		internal Vector3 Axis(int i) { return transform.rotation * (i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward); }
		internal bool Live { get { return enabled && !m_destroyed && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		Vector3 m_acceleration, m_angularAcceleration;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: m_acceleration += force / mass; break;
				case ForceMode.Acceleration: m_acceleration += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			if (isKinematic) return;
			switch (mode)
			{
				// Torque is divided by mass, not by an inertia tensor as in Unity, so the body's
				// shape and size do not change how fast it spins up.
				case ForceMode.Force: m_angularAcceleration += torque / mass; break;
				case ForceMode.Acceleration: m_angularAcceleration += torque; break;
				case ForceMode.Impulse: angularVelocity += torque / mass; break;
				case ForceMode.VelocityChange: angularVelocity += torque; break;
			}
		}

		internal void Step(float dt)
		{
			if (isKinematic || !gameObject.activeInHierarchy) { m_acceleration = m_angularAcceleration = Vector3.zero; return; }
			velocity += (m_acceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			angularVelocity += m_angularAcceleration * dt;
			m_acceleration = m_angularAcceleration = Vector3.zero;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity.normalized) * transform.rotation;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	/// <summary>
	/// This Collision has no relativeVelocity, impulse or rigidbody, and MakeCollision gives it a
	/// single contact point, where Unity reports every contact.
	/// </summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			s_touching.Clear();
		}

		static List<Collider> Colliders()
		{
			return PlayerLoop.GameObjects().SelectMany(g => g.m_components).OfType<Collider>().Where(c => c.Live).ToList();
		}

		internal static void Step(float dt)
		{
			foreach (Rigidbody r in PlayerLoop.GameObjects().SelectMany(g => g.m_components).OfType<Rigidbody>().ToList())
				if (!r.m_destroyed) r.Step(dt);
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((ra == null && rb == null) || ra == rb || !Overlap(a, b)) continue;
					now.Add((a, b));
					// Only Enter messages are sent: there is no OnTriggerStay, OnTriggerExit,
					// OnCollisionStay or OnCollisionExit, all of which Unity also sends.
					if (s_touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, "OnTriggerEnter", b);
						Send(b, "OnTriggerEnter", a);
					}
					else
					{
						// Unity sends collision messages only when one of the two bodies is
						// non-kinematic; here a kinematic body touching a static collider, or two
						// kinematic bodies, also get OnCollisionEnter.
						Send(a, "OnCollisionEnter", MakeCollision(a, b));
						Send(b, "OnCollisionEnter", MakeCollision(b, a));
					}
				}
			s_touching.Clear();
			s_touching.UnionWith(now);
		}

		static void Send(Collider c, string message, object argument)
		{
			if (c.Live) c.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
		}

		// The contact lies on the other box's surface nearest this one, its normal pointing from the
		// other collider towards this one, as Unity gives it to this collider's handler.
		static Collision MakeCollision(Collider self, Collider other)
		{
			Vector3 point = ClosestPoint(other, self.WorldCenter);
			Vector3 normal = self.WorldCenter - point;
			if (normal == Vector3.zero) normal = self.WorldCenter - other.WorldCenter;
			var contact = new ContactPoint { point = point, normal = normal.normalized, otherCollider = other };
			return new Collision { collider = other, contacts = new[] { contact } };
		}

		static Vector3 ClosestPoint(Collider c, Vector3 p)
		{
			Vector3 d = p - c.WorldCenter, h = c.HalfExtents, q = c.WorldCenter;
			for (int i = 0; i < 3; i++)
			{
				Vector3 axis = c.Axis(i);
				q += axis * Mathf.Clamp(Vector3.Dot(d, axis), -h[i], h[i]);
			}
			return q;
		}

		// Separating axis test of two oriented boxes.
		static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = b.WorldCenter - a.WorldCenter, ha = a.HalfExtents, hb = b.HalfExtents;
			var axes = new List<Vector3>();
			for (int i = 0; i < 3; i++) { axes.Add(a.Axis(i)); axes.Add(b.Axis(i)); }
			for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) axes.Add(Vector3.Cross(a.Axis(i), b.Axis(j)));
			foreach (Vector3 axis in axes)
			{
				if (axis.sqrMagnitude < 1e-8f) continue;
				Vector3 n = axis.normalized;
				float ra = 0, rb = 0;
				for (int i = 0; i < 3; i++)
				{
					ra += ha[i] * Mathf.Abs(Vector3.Dot(a.Axis(i), n));
					rb += hb[i] * Mathf.Abs(Vector3.Dot(b.Axis(i), n));
				}
				if (Mathf.Abs(Vector3.Dot(d, n)) > ra + rb) return false;
			}
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Cast(ray.origin, ray.direction, 0, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Cast(ray.origin, ray.direction, 0, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray.origin, ray.direction, 0, out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(origin, direction, 0, out hitInfo, distance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray.origin, ray.direction, radius, out hitInfo, distance, layerMask); }

		// The nearest box the ray (or a sphere of the radius swept along it, as a box grown by the
		// radius) enters within the distance, on a layer of the mask.
		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 h = c.HalfExtents + Vector3.one * radius, o = origin - c.WorldCenter;
				float tMin = 0, tMax = distance;
				int hitAxis = -1;
				float hitSign = 0;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					Vector3 axis = c.Axis(i);
					float oi = Vector3.Dot(o, axis), di = Vector3.Dot(dir, axis);
					if (Mathf.Abs(di) < 1e-9f) { miss = Mathf.Abs(oi) > h[i]; continue; }
					float t1 = (-h[i] - oi) / di, t2 = (h[i] - oi) / di;
					float sign = -1;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; sign = 1; }
					if (t1 > tMin) { tMin = t1; hitAxis = i; hitSign = sign; }
					tMax = Mathf.Min(tMax, t2);
					miss = tMin > tMax;
				}
				if (miss || (found && tMin >= hitInfo.distance)) continue;
				// A ray starting inside a box hits it at distance 0 with the normal against the
				// ray, unlike Unity, whose raycasts and sphere casts skip colliders they start
				// inside.
				Vector3 normal = hitAxis < 0 ? -dir : c.Axis(hitAxis) * hitSign;
				hitInfo = new RaycastHit { point = origin + dir * tMin - (hitAxis < 0 ? Vector3.zero : normal * radius), normal = normal, distance = tMin, collider = c };
				found = true;
			}
			return found;
		}
	}
}
