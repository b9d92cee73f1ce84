// Stand-in for the game engine (see README.md): vectors, rotations, matrices and the other plain
// value types the scripts use. No renderer stands behind them.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		internal Quaternion Normalized()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}

		internal Quaternion Inverse() { return new Quaternion(-x, -y, -z, w); }

		static Quaternion Axis(float degrees, float ax, float ay, float az)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		// The engine turns about z first, then x, then y.
		internal static Quaternion Euler(float ex, float ey, float ez) { return Axis(ey, 0, 1, 0) * Axis(ex, 1, 0, 0) * Axis(ez, 0, 0, 1); }

		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = Normalized();
				double m02 = 2 * (q.x * q.z + q.w * q.y), m12 = 2 * (q.y * q.z - q.w * q.x), m22 = 1 - 2 * (q.x * q.x + q.y * q.y);
				double m10 = 2 * (q.x * q.y + q.w * q.z), m11 = 1 - 2 * (q.x * q.x + q.z * q.z);
				double ax = Math.Asin(Math.Clamp(-m12, -1, 1)), ay = Math.Atan2(m02, m22), az = Math.Atan2(m10, m11);
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float Degrees(double radians)
		{
			double d = radians * 180 / Math.PI % 360;
			return (float)(d < 0 ? d + 360 : d);
		}

		internal static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross(Vector3.up, f).normalized;
			if (r.magnitude < 0.5f)
				r = new Vector3(1, 0, 0);
			Vector3 u = Vector3.Cross(f, r);
			// Columns r, u, f make the rotation matrix; its quaternion follows.
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			} else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
			return q.Normalized();
		}
	}

	/// <summary>Column-major: element (row, column) is at row + 4 * column.</summary>
	public struct Matrix4x4
	{
		float[] m;
		float[] values { get { return m ?? (m = new float[16]); } }

		public float this[int index]
		{
			get { return values[index]; }
			set { float[] copy = (float[])values.Clone(); copy[index] = value; m = copy; }
		}

		internal float this[int row, int column] { get { return values[row + 4 * column]; } }

		internal static Matrix4x4 FromRows(params float[] rows)
		{
			Matrix4x4 r = new Matrix4x4();
			for (int i = 0; i < 16; i++)
				r.values[i / 4 + 4 * (i % 4)] = rows[i];
			return r;
		}

		public static Vector4 operator *(Matrix4x4 a, Vector4 v)
		{
			float[] r = new float[4];
			for (int row = 0; row < 4; row++)
				r[row] = a[row, 0] * v.x + a[row, 1] * v.y + a[row, 2] * v.z + a[row, 3] * v.w;
			return new Vector4(r[0], r[1], r[2], r[3]);
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(r.x / r.w, r.y / r.w, r.z / r.w);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			Vector4 r = this * new Vector4(v.x, v.y, v.z, 0);
			return new Vector3(r.x, r.y, r.z);
		}

		/// <summary>Gauss-Jordan elimination with partial pivoting.</summary>
		public Matrix4x4 inverse
		{
			get
			{
				double[,] a = new double[4, 8];
				for (int row = 0; row < 4; row++) {
					for (int col = 0; col < 4; col++)
						a[row, col] = this[row, col];
					a[row, 4 + row] = 1;
				}
				for (int col = 0; col < 4; col++) {
					int pivot = col;
					for (int row = col + 1; row < 4; row++)
						if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
							pivot = row;
					for (int k = 0; k < 8; k++)
						(a[col, k], a[pivot, k]) = (a[pivot, k], a[col, k]);
					double d = a[col, col];
					for (int k = 0; k < 8; k++)
						a[col, k] /= d;
					for (int row = 0; row < 4; row++) {
						double f = a[row, col];
						if (row != col && f != 0)
							for (int k = 0; k < 8; k++)
								a[row, k] -= f * a[col, k];
					}
				}
				Matrix4x4 r = new Matrix4x4();
				for (int row = 0; row < 4; row++)
					for (int col = 0; col < 4; col++)
						r.values[row + 4 * col] = (float)a[row, 4 + col];
				return r;
			}
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();

		/// <summary>Whole numbers from min up to max, max left out.</summary>
		public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }

		/// <summary>A float from min to max, both included, in steps of 2^-23 of the span.</summary>
		public static float Range(float min, float max) { return min + (max - min) * source.Next(0, (1 << 23) + 1) / (float)(1 << 23); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		internal static Color white { get { return new Color(1, 1, 1, 1); } }
		/// <summary>
		/// Colours compare exactly here. Unity's Color equality treats colours within a tiny
		/// tolerance as equal.
		/// </summary>
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
	}
}
