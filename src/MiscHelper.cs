using UnityEngine;
using System.Collections;

/// <summary>
/// Small helpers: a warning log, a delayed call, a sine in 0..1, clamp, a lerp along a curve and a GUI rectangle.
/// </summary>
public static class MiscHelper {
	public static void LogWarning(string message) {
		Debug.LogWarning(message);
	}

	/// <summary>
	/// Waits seconds of game time, then calls action. Run it as a coroutine.
	/// </summary>
	public static IEnumerator ExecuteAfterTime(System.Action action, float seconds) {
		yield return new WaitForSeconds(seconds);
		action();
	}

	/// <summary>
	/// A sine mapped to 0..1.
	/// </summary>
	public static float Sin01(float x) {
		return 0.5f + 0.5f * Mathf.Sin(x);
	}

	public static float ClampValue(float value, float min, float max) {
		return Mathf.Clamp(value, min, max);
	}

	/// <summary>
	/// From a to b as the curve eases t.
	/// </summary>
	public static float Lerp(float a, float b, float t, AnimationCurve curve) {
		return a + (b - a) * curve.Evaluate(t);
	}

	/// <summary>
	/// A GUI rectangle at (x01, y01) in screen fractions, w by h pixels of a 480-wide screen, scaled to this one.
	/// </summary>
	public static Rect PixelRect(float x01, float y01, float w, float h) {
		float coef = Screen.width / 480f;
		return new Rect(x01 * Screen.width, y01 * Screen.height, w * coef, h * coef);
	}
}
