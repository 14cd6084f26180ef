using UnityEngine;

/// <summary>
/// Fades the alpha of an object's renderer from one value to another, then calls onDone and, if
/// asked, destroys the object.
/// </summary>
public class AlphaFade : MonoBehaviour {
	float duration;
	float fromAlpha;
	float toAlpha;
	System.Action onDone;
	bool destroyAtEnd;
	float t;

	public static void Do(GameObject go, float duration, float fromAlpha, float toAlpha, System.Action onDone, bool destroyAtEnd) {
		AlphaFade alphaFade = go.AddComponent<AlphaFade>();
		alphaFade.duration = duration;
		alphaFade.fromAlpha = fromAlpha;
		alphaFade.toAlpha = toAlpha;
		alphaFade.onDone = onDone;
		alphaFade.destroyAtEnd = destroyAtEnd;
		alphaFade.SetAlpha(fromAlpha);
	}

	void SetAlpha(float alpha) {
		if (renderer == null)
			return;
		Color color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
	}

	void Update() {
		t = Mathf.Min(1, t + Time.deltaTime / duration);
		SetAlpha(fromAlpha + (toAlpha - fromAlpha) * t);
		if (t < 1)
			return;
		if (onDone != null)
			onDone();
		if (destroyAtEnd)
			Destroy(gameObject);
		Destroy(this);
	}
}
