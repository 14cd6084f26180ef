using UnityEngine;
using System.Collections;

public partial class ScaleAndFadeOut : MonoBehaviour {
	/// <summary>
	/// Grows the object from startScale to targetScaleCoef times it over duration, then destroys it if destroyOnEnd.
	/// </summary>
	private IEnumerator AnimateCoroutine(Vector3 startScale) {
		float t0 = Time.time;
		while (Time.time - t0 < duration) {
			transform.localScale = Mathf.Lerp(1f, targetScaleCoef, (Time.time - t0) / duration) * startScale;
			yield return null;
		}
		transform.localScale = targetScaleCoef * startScale;
		if (destroyOnEnd)
			Destroy(gameObject);
	}
}
