/*
 * Fades sprites once it starts: the assigned sprite goes from full alpha to remainingAlpha over
 * duration seconds, while every other PackedSprite found at Awake fades to zero.
 */
using UnityEngine;

public partial class ScaleAndFadeOut : MonoBehaviour {
	public PackedSprite sprite;
	private PackedSprite[] sprites;
	public float targetScaleCoef;
	public float remainingAlpha;
	public float duration;
	public bool destroyOnEnd;
	
	public void Awake () {
		// Collects the active PackedSprites in the scene, including the assigned one, which Start
		// skips.
		sprites = GameObject.FindObjectsOfType(typeof(PackedSprite)) as PackedSprite[];
	}
	
	public void Animate (Vector3 startScale) {
		StartCoroutine(AnimateCoroutine(startScale));
	}
	
	
	private void Start () {
		// duration is passed as whole milliseconds; e.g. 1.25 s becomes 1250.
		StartCoroutine(GUIAnimHelper.SwapAlpha(sprite, (int)(duration * 1000f), true, 1f, remainingAlpha));
		foreach(PackedSprite spriteLoop in sprites) {
			if(spriteLoop != sprite) {
				StartCoroutine(GUIAnimHelper.SwapAlpha(spriteLoop, (int)(duration * 1000f), true, 1f, 0f));
			}
		}
	}
}
