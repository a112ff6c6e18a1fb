// A stand-in for the Unity engine: vectors, rotations, rectangles and random numbers.
namespace UnityEngine;

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public static float Magnitude(Vector3 v) => MathF.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
	public static Vector3 Normalize(Vector3 v) => Magnitude(v) > 1e-5f ? v / Magnitude(v) : zero;
	public static Vector3 Reflect(Vector3 d, Vector3 n) => d - n * (2 * (d.x * n.x + d.y * n.y + d.z * n.z));
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator /(Vector3 a, float f) => new Vector3(a.x / f, a.y / f, a.z / f);
}

// Kept as Euler angles in degrees, turned as Unity turns them: about Z, then X, then Y.
public struct Quaternion {
	Vector3 e;
	public static Quaternion Euler(float x, float y, float z) => new Quaternion { e = new Vector3(x, y, z) };
	public Vector3 eulerAngles => new Vector3((e.x % 360 + 360) % 360, (e.y % 360 + 360) % 360, (e.z % 360 + 360) % 360);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float r = MathF.PI / 180, cz = MathF.Cos(q.e.z * r), sz = MathF.Sin(q.e.z * r);
		v = new Vector3(v.x * cz - v.y * sz, v.x * sz + v.y * cz, v.z);
		float cx = MathF.Cos(q.e.x * r), sx = MathF.Sin(q.e.x * r);
		v = new Vector3(v.x, v.y * cx - v.z * sx, v.y * sx + v.z * cx);
		float cy = MathF.Cos(q.e.y * r), sy = MathF.Sin(q.e.y * r);
		return new Vector3(v.x * cy + v.z * sy, v.y, v.z * cy - v.x * sy);
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	/// <summary>
	/// Prints bare numbers, as (0, 0, 100, 40), where Unity's Rect prints labelled values such as
	/// x: and width:.
	/// </summary>
	public override string ToString() => $"({x}, {y}, {width}, {height})";
}

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public static float Abs(float f) => Math.Abs(f);
}

public static class Random {
	static System.Random random = new System.Random();
	/// <summary>
	/// NextDouble stays below 1, so max is drawn only by rounding, whereas Unity's float
	/// Random.Range includes max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	public static int Range(int min, int max) => random.Next(min, max);
}
