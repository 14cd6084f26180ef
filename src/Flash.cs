/*
 * On every enable, polls once per frame until duration seconds of game time have passed, then
 * hides sprFlash. With a duration of zero or below the sprite stays visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Flash : MonoBehaviour {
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
