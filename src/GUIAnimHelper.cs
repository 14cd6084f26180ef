using UnityEngine;
using System.Collections;

/// <summary>
/// GUI animations run as coroutines.
/// </summary>
public static class GUIAnimHelper {
	/// <summary>
	/// Takes the sprite's alpha from fromAlpha to toAlpha over durationMs milliseconds, one step a frame.
	/// b is not read.
	/// </summary>
	public static IEnumerator SwapAlpha(PackedSprite sprite, int durationMs, bool b, float fromAlpha, float toAlpha) {
		float duration = durationMs / 1000f;
		float t0 = Time.time;
		Color color = sprite.color;
		while (Time.time - t0 < duration) {
			color.a = Mathf.Lerp(fromAlpha, toAlpha, (Time.time - t0) / duration);
			sprite.SetColor(color);
			yield return null;
		}
		color.a = toAlpha;
		sprite.SetColor(color);
	}
}
