// Stand-in for the Unity engine's math types, which is not rebuilt here: Unity's left-handed
// axes, degrees, and its Z-X-Y order for Euler angles. System.Numerics does the quaternions.
using System;
using Numerics = System.Numerics;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		// Turns the direction along the great circle and moves the length linearly, t clamped.
		public static Vector3 Slerp (Vector3 a, Vector3 b, float t) {
			t = Math.Clamp (t, 0, 1);
			float lengthA = a.magnitude, lengthB = b.magnitude;
			if (lengthA == 0 || lengthB == 0) {
				return a + (b - a) * t;
			}
			Vector3 from = a * (1 / lengthA), to = b * (1 / lengthB);
			float cos = Math.Clamp (from.x * to.x + from.y * to.y + from.z * to.z, -1, 1);
			Vector3 side = to - from * cos;
			if (side.magnitude > 0) {
				side = side * (1 / side.magnitude);
			}
			float angle = MathF.Acos (cos) * t;
			return (from * MathF.Cos (angle) + side * MathF.Sin (angle)) * (lengthA + (lengthB - lengthA) * t);
		}

		public override string ToString () {
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		internal Numerics.Quaternion q;

		internal Quaternion (Numerics.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity {
			get { return new Quaternion (Numerics.Quaternion.Identity); }
		}

		// Rolls about z, then pitches about x, then yaws about y, as Unity does.
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion (Numerics.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		// Each angle in [0, 360).
		public Vector3 eulerAngles {
			get {
				float x = q.X, y = q.Y, z = q.Z, w = q.W;
				return new Vector3 (
					Degrees (MathF.Asin (Math.Clamp (2 * (w * x - y * z), -1, 1))),
					Degrees (MathF.Atan2 (2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees (MathF.Atan2 (2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}

		static float Degrees (float radians) {
			float degrees = radians / Mathf.Deg2Rad;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		internal Quaternion inverse {
			get { return new Quaternion (Numerics.Quaternion.Inverse (q)); }
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion (a.q * b.q);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point) {
			Numerics.Vector3 v = Numerics.Vector3.Transform (new Numerics.Vector3 (point.x, point.y, point.z), rotation.q);
			return new Vector3 (v.X, v.Y, v.Z);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		/// <summary>
		/// Internal in this stub, while Unity's Mathf.Deg2Rad is public.
		/// </summary>
		internal const float Deg2Rad = MathF.PI / 180;

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}

		// Goes the short way round.
		public static float LerpAngle (float a, float b, float t) {
			return Lerp (a, a + ((b - a) % 360 + 540) % 360 - 180, t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}
}
