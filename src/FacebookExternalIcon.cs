using UnityEngine;
using System.Collections;

/// <summary>
/// One element of a result screen: msgName and points tag it, and LaunchAnimationAt swings its scale
/// from the current one up to targetLocalScale, overshooting by coefScaleSwing on the way.
/// </summary>
public class FacebookExternalIcon : MonoBehaviour {
	public string msgName;
	public int points;
	public float durationSwing = 0.3f;
	public float coefScaleSwing = 0.2f;
	public float durationCoefToNextSwing = 1;
	[HideInInspector] public Vector3 targetLocalScale;

	public void LaunchAnimationAt() {
		StartCoroutine(Swing());
	}

	IEnumerator Swing() {
		Vector3 fromScale = transform.localScale;
		for (float t = 0; t < 1; t += Time.deltaTime / durationSwing) {
			transform.localScale = fromScale + (targetLocalScale - fromScale) * (t + coefScaleSwing * Mathf.Sin(t * Mathf.PI));
			yield return null;
		}
		transform.localScale = targetLocalScale;
	}
}
