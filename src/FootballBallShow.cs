using UnityEngine;

/// <summary>
/// Shows or hides the ball. The graphics may not exist yet.
/// </summary>
public partial class FootballBall : MonoBehaviour {
	/// <summary>
	/// Hides the ball graphics and its shadow, and holds the ball still.
	/// </summary>
	private void Hide() {
		if (ballGfxGO != null)
			ballGfxGO.SetActive(false);
		shadow.enabled = false;
		rigidbody.isKinematic = true;
	}

	private void Show() {
		if (ballGfxGO != null)
			ballGfxGO.SetActive(true);
		shadow.enabled = true;
		rigidbody.isKinematic = false;
	}
}
