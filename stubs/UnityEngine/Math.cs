// Stands in for the Unity engine: the vector, rotation, colour and float math the scripts use.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 up { get { return new Vector2 (0, 1); } }
		public static Vector2 zero { get { return new Vector2 (); } }
		public float magnitude { get { return MathF.Sqrt (x * x + y * y); } }
		/// <summary>
		/// A vector counts as zero only at an exact length of 0; Unity also gives zero below a
		/// small length.
		/// </summary>
		public Vector2 normalized { get { return magnitude == 0 ? zero : this * (1 / magnitude); } }

		public void Set (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 right { get { return new Vector3 (1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	// A rotation about z only, in degrees.
	public struct Quaternion {
		internal float z;

		public static Quaternion Euler (Vector3 euler) {
			// Only z is kept; Unity's Euler builds a rotation from all three angles.
			return new Quaternion { z = euler.z };
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			float r = q.z / Mathf.Rad2Deg, cos = MathF.Cos (r), sin = MathF.Sin (r);
			return new Vector3 (v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color (1, 0, 0, 1); } }
	}

	public static class Mathf {
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp (t, 0, 1); }
		public static float Clamp (float value, float min, float max) { return Math.Max (min, Math.Min (max, value)); }
		public static int Max (int a, int b) { return Math.Max (a, b); }
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
		public static float Atan2 (float y, float x) { return MathF.Atan2 (y, x); }
	}
}
