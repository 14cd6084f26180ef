/*
 * Holds inspector settings for a popup animation, with members for finding sprites, setting their
 * alpha and adding or removing a scale swing on a target.
 */
using UnityEngine;

public class AnimatedPopup : MonoBehaviour {
	public string AnimationSetupBEGIN;
	public float duration;
	public float sizeX;
	public float coefScaleSwing;
	public string AnimationSetupEND;
	float kPI;
	PackedSprite[] packedSprs;
	Camera cameraGUI;
	float[] alphasMax;

	void RetrieveAllSprites() {
	}

	void SetSpritesAlpha(float alpha) {
	}

	public void AddScaleSwingEffectToTarget(Transform target, float pauseDuration, float swingDuration, float scaleCoef) {
	}

	public void RemoveScaleSwingEffectFromTarget(Transform target) {
	}

	public virtual void Awake() {
	}
}
