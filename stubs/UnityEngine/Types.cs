// Plain stand-in for the Unity engine (a host program, not rebuilt): the value types and static
// helpers that the game's scripts call, doing what the engine does for them.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		// As in the engine, vectors closer than 1e-5 count as equal.
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		/// <summary>
		/// Unity prints z as well, with fixed decimals; this stub shows only x and y as they are.
		/// </summary>
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1})", x, y); }
	}

	public struct Quaternion
	{
		/// <summary>
		/// Unity's Quaternion holds x, y, z and w and derives eulerAngles from them; here only the
		/// angles are kept, with no rotation maths.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
	}

	public static class Mathf
	{
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
		public static int Min(int a, int b) { return System.Math.Min(a, b); }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>The int overload excludes max.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "Nodes", "Pieces", "Overlay" };
		public static int NameToLayer(string name) { return System.Array.IndexOf(layers, name); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, writable fields here; Unity's are read-only properties of the real display.
		/// </summary>
		public static int width = 1080, height = 1920;
	}

	public static class Time
	{
		// Frames last one physics step, so FixedUpdate runs every Time.fixedDeltaTime, once a frame.
		public const float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Fixed at the step length here; Unity measures each frame.
		/// </summary>
		public static float deltaTime = fixedDeltaTime;
		public static float time;
	}
}
