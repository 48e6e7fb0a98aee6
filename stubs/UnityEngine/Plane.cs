// Stand-in for the Unity engine: Plane, with Unity's meaning (points p on it have
// Dot(normal, p) + distance == 0; the normal is kept normalized).
namespace UnityEngine
{
	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = Vector3.Normalize(inNormal);
			distance = -Vector3.Dot(normal, inPoint);
		}
		public Plane(Vector3 inNormal, float d)
		{
			normal = Vector3.Normalize(inNormal);
			distance = d;
		}
		// The normal follows the left-hand rule: a, b, c clockwise seen from the side it points to.
		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			normal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
			distance = -Vector3.Dot(normal, a);
		}


		// Enter is the distance along the ray to the plane; false when it is parallel or behind.
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, normal);
			float ndot = -Vector3.Dot(ray.origin, normal) - distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}

		public override string ToString() { return "(normal:" + normal + ", distance:" + Mathf.Format(distance, "F1") + ")"; }
	}
}
