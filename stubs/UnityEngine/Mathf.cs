// Plain stand-in of the engine API for running the game's scripts outside the engine: float maths and seeded random numbers.
using System;

namespace UnityEngine {
	public static class Mathf {
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f, MidpointRounding.ToEven); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float MoveTowards(float current, float target, float maxDelta) {
			if (Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}
		public static float Repeat(float t, float length) { return Clamp(t - Floor(t / length) * length, 0f, length); }
		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp01((value - a) / (b - a)) : 0f; }
		public static float DeltaAngle(float current, float target) { float d = Repeat(target - current, 360f); if (d > 180f) d -= 360f; return d; }

		/// <summary>Smooth deterministic 2D value noise in 0..1.</summary>
		public static float PerlinNoise(float x, float y) {
			int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
			float xf = x - xi, yf = y - yi;
			float u = xf * xf * (3 - 2 * xf), v = yf * yf * (3 - 2 * yf);
			float a = Hash(xi, yi), b = Hash(xi + 1, yi), c = Hash(xi, yi + 1), d = Hash(xi + 1, yi + 1);
			return Clamp01(a + (b - a) * u + (c - a) * v + (a - b - c + d) * u * v);
		}
		static float Hash(int x, int y) {
			unchecked {
				uint h = (uint)(x * 374761393 + y * 668265263);
				h = (h ^ (h >> 13)) * 1274126177u;
				return ((h ^ (h >> 16)) & 0xFFFFFF) / (float)0xFFFFFF;
			}
		}
	}

	public static class Random {
		/// <summary>
		/// Starts from a fixed seed of 0, so every run repeats one sequence, while Unity seeds
		/// randomly at startup. Sequences after InitState also differ from Unity's for the same
		/// seed.
		/// </summary>
		static System.Random rng = new System.Random(0);
		public static void InitState(int s) { rng = new System.Random(s); }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * (float)rng.NextDouble(); }
		public static int Range(int min, int max) { return min >= max ? min : rng.Next(min, max); }
	}
}
