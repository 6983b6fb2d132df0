// Stand-in for Unity's value types and math helpers (not Unity): only what the scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public void Set(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public void Set(float x, float y, float width, float height) { this = new Rect(x, y, width, height); }
		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public override string ToString() { return "(" + x + ", " + y + ", " + width + ", " + height + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	/// <summary>Holds scales and translations only, which is all that the scripts build.</summary>
	public struct Matrix4x4
	{
		float sx, sy, sz, tx, ty, tz;
		public static Matrix4x4 identity { get { return Scale(Vector3.one); } }
		public static Matrix4x4 Scale(Vector3 s) { return new Matrix4x4 { sx = s.x, sy = s.y, sz = s.z }; }
		internal static Matrix4x4 Translate(Vector3 t) { var m = identity; m.tx = t.x; m.ty = t.y; m.tz = t.z; return m; }

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			return new Matrix4x4 { sx = a.sx * b.sx, sy = a.sy * b.sy, sz = a.sz * b.sz, tx = a.sx * b.tx + a.tx, ty = a.sy * b.ty + a.ty, tz = a.sz * b.tz + a.tz };
		}

		public Vector3 MultiplyPoint(Vector3 p) { return new Vector3(sx * p.x + tx, sy * p.y + ty, sz * p.z + tz); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Abs(float f) { return Math.Abs(f); }
		/// <summary>
		/// Math.Clamp throws an ArgumentException when min is greater than max, unlike Unity's
		/// Mathf.Clamp, which does not throw.
		/// </summary>
		public static int Clamp(int v, int min, int max) { return Math.Clamp(v, min, max); }
	}

	/// <summary>Seeded with 0 at start, so a run repeats; set seed to change it.</summary>
	public static class Random
	{
		static int _seed;
		static System.Random _random = new System.Random(0);
		/// <summary>
		/// A given seed gives System.Random's sequence, not Unity's.
		/// </summary>
		public static int seed { get { return _seed; } set { _seed = value; _random = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
		/// <summary>
		/// max itself never comes out here, unlike Unity's float Range, which can return it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
	}
}
