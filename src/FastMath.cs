using UnityEngine;

/// <summary>
/// Float maths for the per-frame camera and score work; the results are Mathf's.
/// </summary>
public static class FastMath {
	public const float PI = Mathf.PI;

	public static float Sin(float rad) {
		return Mathf.Sin(rad);
	}

	public static float Cos(float rad) {
		return Mathf.Cos(rad);
	}

	public static float Abs(float value) {
		return Mathf.Abs(value);
	}

	public static float Max(float a, float b) {
		return Mathf.Max(a, b);
	}

	public static float Floor(float value) {
		return Mathf.Floor(value);
	}
}
