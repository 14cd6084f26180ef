/*
 * On each enable, waits duration seconds of game time, checking once per frame, then hides
 * sprFlash. A duration of zero or less leaves the sprite shown.
 */
using UnityEngine;
using System.Collections;

public class FingerTrailDot : MonoBehaviour {
	public float duration;
	public PackedSprite sprFlash;
	
	void Awake() {
		
	}
	
	void OnEnable() {
		StartCoroutine(HideAfterDurationCoroutine());
	}

	private IEnumerator HideAfterDurationCoroutine() {
		float t = Time.time;
		if (duration > 0) {
			while (Time.time - t < duration) {
				yield return null;
			}
			sprFlash.Hide(true);
		}
	}
}
