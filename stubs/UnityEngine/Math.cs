// Stand-in for the Unity engine, not Unity's own code: vectors, colours and the maths and random
// numbers that the game's scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		/// <summary>
		/// The struct stores no components in this stub, so identity carries no rotation data; in
		/// Unity, identity is the quaternion (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Ceil(float f) => (float)Math.Ceiling(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		/// <summary>
		/// A negative t keeps its sign through the remainder here, so t = -1 with length 2 gives
		/// -1. Unity's PingPong wraps t first and stays within [0, length].
		/// </summary>
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);

		// Gradient noise on a lattice: a random gradient at each corner, blended with a smooth
		// curve, scaled into [0, 1].
		public static float PerlinNoise(float x, float y)
		{
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0, u = Fade(fx), v = Fade(fy);
			float bottom = Lerp(Corner(x0, y0, fx, fy), Corner(x0 + 1, y0, fx - 1, fy), u);
			float top = Lerp(Corner(x0, y0 + 1, fx, fy - 1), Corner(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
			return Clamp01((Lerp(bottom, top, v) * 1.41f + 1) / 2);
		}

		static float Fade(float t) => t * t * t * (t * (t * 6 - 15) + 10);

		static float Corner(int ix, int iy, float dx, float dy)
		{
			var hash = (uint)(ix * 374761393 + iy * 668265263);
			hash = (hash ^ (hash >> 13)) * 1274126177;
			var angle = (hash ^ (hash >> 16)) / (double)uint.MaxValue * 2 * Math.PI;
			return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static int seed { set => generator = new System.Random(value); }

		// The maximum is excluded, as in the engine.
		public static int Range(int min, int max) => min < max ? generator.Next(min, max) : min;

		// Both ends are included; the bounds may come in either order.
		public static float Range(float min, float max) => min + (max - min) * value;

		public static float value => generator.Next(0x1000001) / (float)0x1000000;
	}
}
