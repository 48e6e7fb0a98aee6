// Stand-in for the Unity engine: Quaternion, with Unity's meaning (Euler angles in degrees applied
// z first, then x, then y; eulerAngles read back in [0, 360); q * v rotates v; q1 * q2 applies q2
// first).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Rotations as unit quaternions. Euler and AngleAxis build them from half-angle sines and
	/// cosines. LookRotation and FromToRotation build an orthonormal matrix and hand it to
	/// FromMatrix, which branches on the trace or the largest diagonal entry so that its square
	/// root stays away from zero, then renormalizes. ToEuler rebuilds that matrix and reads the
	/// angles back through Positive. Lerp and Slerp flip the target's sign when the dot product is
	/// negative, so the blend takes the shorter way, then renormalize. == compares by dot product,
	/// so a rotation and its negation compare unequal, while Equals compares exact components.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Math.PI / 360.0, hy = y * Math.PI / 360.0, hz = z * Math.PI / 360.0;
			double sx = Math.Sin(hx), cx = Math.Cos(hx), sy = Math.Sin(hy), cy = Math.Cos(hy), sz = Math.Sin(hz), cz = Math.Cos(hz);
			// (qy * qx) * qz
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double m = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
			if (m < 1E-06) return identity;
			double h = angle * Math.PI / 360.0;
			double s = Math.Sin(h) / m;
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			float m = forward.magnitude;
			// A zero forward gives identity silently here; Unity also returns identity but logs a
			// "Look rotation viewing vector is zero" message.
			if (m < Vector3.kEpsilon) return identity;
			Vector3 z = forward / m;
			Vector3 xa = Vector3.Cross(upwards, z);
			float xm = xa.magnitude;
			// Looking along the up vector: Unity falls back to the rotation from forward to the view.
			if (xm < Vector3.kEpsilon) return FromToRotation(Vector3.forward, z);
			xa /= xm;
			Vector3 ya = Vector3.Cross(z, xa);
			return FromMatrix(xa.x, ya.x, z.x, xa.y, ya.y, z.y, xa.z, ya.z, z.z);
		}

		// Möller and Hughes' rotation of one vector onto another, as Unity builds it.
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 from = fromDirection.normalized, to = toDirection.normalized;
			if (from == Vector3.zero || to == Vector3.zero) return identity;
			double e = Vector3.Dot(from, to);
			if (Math.Abs(e) > 1.0 - 1E-06)
			{
				double ax = Math.Abs(from.x), ay = Math.Abs(from.y), az = Math.Abs(from.z);
				Vector3 p;
				if (ax < ay) p = ax < az ? Vector3.right : Vector3.forward;
				else p = ay < az ? Vector3.up : Vector3.forward;
				double[] u = { p.x - from.x, p.y - from.y, p.z - from.z };
				double[] v = { p.x - to.x, p.y - to.y, p.z - to.z };
				double c1 = 2.0 / (u[0] * u[0] + u[1] * u[1] + u[2] * u[2]);
				double c2 = 2.0 / (v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
				double c3 = c1 * c2 * (u[0] * v[0] + u[1] * v[1] + u[2] * v[2]);
				double[,] r = new double[3, 3];
				for (int i = 0; i < 3; i++)
				{
					for (int j = 0; j < 3; j++) r[i, j] = -c1 * u[i] * u[j] - c2 * v[i] * v[j] + c3 * v[i] * u[j];
					r[i, i] += 1.0;
				}
				return FromMatrix(r[0, 0], r[0, 1], r[0, 2], r[1, 0], r[1, 1], r[1, 2], r[2, 0], r[2, 1], r[2, 2]);
			}
			Vector3 c = Vector3.Cross(from, to);
			double vx = c.x, vy = c.y, vz = c.z;
			double h = 1.0 / (1.0 + e);
			return FromMatrix(
				e + h * vx * vx, h * vx * vy - vz, h * vx * vz + vy,
				h * vx * vy + vz, e + h * vy * vy, h * vy * vz - vx,
				h * vx * vz - vy, h * vy * vz + vx, e + h * vz * vz);
		}

		public static Quaternion Inverse(Quaternion rotation) { return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w); }
		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		// Normalized linear blend along the shorter way, t clamped to [0, 1].
		public static Quaternion Lerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			float s = Dot(from, to) < 0f ? -t : t;
			return Normalize(new Quaternion(from.x * (1f - t) + to.x * s, from.y * (1f - t) + to.y * s, from.z * (1f - t) + to.z * s, from.w * (1f - t) + to.w * s));
		}
		// Spherical blend along the shorter way at constant angular speed, t clamped to [0, 1].
		public static Quaternion Slerp(Quaternion from, Quaternion to, float t)
		{
			t = Mathf.Clamp01(t);
			double d = Dot(from, to);
			double sign = 1.0;
			if (d < 0.0) { d = -d; sign = -1.0; }
			double a, b;
			if (d > 0.9999)
			{
				a = 1.0 - t;
				b = t;
			}
			else
			{
				double theta = Math.Acos(d), sin = Math.Sin(theta);
				a = Math.Sin((1.0 - t) * theta) / sin;
				b = Math.Sin(t * theta) / sin;
			}
			b *= sign;
			return Normalize(new Quaternion((float)(from.x * a + to.x * b), (float)(from.y * a + to.y * b), (float)(from.z * a + to.z * b), (float)(from.w * a + to.w * b)));
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}
		public static bool operator ==(Quaternion lhs, Quaternion rhs) { return Dot(lhs, rhs) > 0.999999f; }
		public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w); }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
		public override string ToString()
		{
			return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ", " + Mathf.Format(z, "F1") + ", " + Mathf.Format(w, "F1") + ")";
		}

		static Quaternion Normalize(Quaternion q)
		{
			float m = Mathf.Sqrt(Dot(q, q));
			if (m < Mathf.Epsilon) return identity;
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// The rotation whose matrix has these rows (an orthonormal basis in the columns).
		internal static Quaternion FromMatrix(double m00, double m01, double m02, double m10, double m11, double m12, double m20, double m21, double m22)
		{
			double qx, qy, qz, qw;
			double trace = m00 + m11 + m22;
			if (trace > 0.0)
			{
				double r = Math.Sqrt(trace + 1.0);
				qw = 0.5 * r;
				r = 0.5 / r;
				qx = (m21 - m12) * r;
				qy = (m02 - m20) * r;
				qz = (m10 - m01) * r;
			}
			else if (m00 >= m11 && m00 >= m22)
			{
				double r = Math.Sqrt(m00 - m11 - m22 + 1.0);
				qx = 0.5 * r;
				r = 0.5 / r;
				qw = (m21 - m12) * r;
				qy = (m10 + m01) * r;
				qz = (m20 + m02) * r;
			}
			else if (m11 >= m22)
			{
				double r = Math.Sqrt(m11 - m22 - m00 + 1.0);
				qy = 0.5 * r;
				r = 0.5 / r;
				qw = (m02 - m20) * r;
				qz = (m21 + m12) * r;
				qx = (m01 + m10) * r;
			}
			else
			{
				double r = Math.Sqrt(m22 - m00 - m11 + 1.0);
				qz = 0.5 * r;
				r = 0.5 / r;
				qw = (m10 - m01) * r;
				qx = (m02 + m20) * r;
				qy = (m12 + m21) * r;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		// The rotation matrix is Ry * Rx * Rz; at the poles (x = ±90) z is 0 and y holds the rest.
		static Vector3 ToEuler(Quaternion q)
		{
			double n = (double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w;
			double s = n > 0.0 ? 2.0 / n : 0.0;
			double x = q.x, y = q.y, z = q.z, w = q.w;
			double m00 = 1.0 - s * (y * y + z * z), m01 = s * (x * y - w * z), m02 = s * (x * z + w * y);
			double m10 = s * (x * y + w * z), m11 = 1.0 - s * (x * x + z * z), m12 = s * (y * z - w * x);
			double m20 = s * (x * z - w * y), m22 = 1.0 - s * (x * x + y * y);
			double cx = Math.Sqrt(m10 * m10 + m11 * m11);
			double ex = Math.Atan2(-m12, cx), ey, ez;
			if (cx > 1E-05)
			{
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			else
			{
				ey = m12 < 0.0 ? Math.Atan2(m01, m00) : Math.Atan2(-m01, m00);
				ez = 0.0;
			}
			return new Vector3(Positive(ex), Positive(ey), Positive(ez));
		}

		// Radians to degrees in [0, 360), leaving values within 1e-4 radians below 0 as they are, as Unity does.
		static float Positive(double a)
		{
			if (a < -0.0001) a += 2.0 * Math.PI;
			else if (a > 2.0 * Math.PI - 0.0001) a -= 2.0 * Math.PI;
			return (float)(a * 180.0 / Math.PI) + 0f;
		}
	}
}
