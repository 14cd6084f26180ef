/*
 * Builds a row of buttons and scales them by a looping scroll position. A click sets the target to
 * the pressed child's index. Update eases the current position toward the target by the shorter
 * way round, modulo 1, and snaps once close. Each frame the current position sets each child's
 * scale.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScrollingMenu : MonoBehaviour {
    /// <summary>
    /// Positions are measured in button indices; the scaling uses only their fractional part.
    /// </summary>
    private float targetLinearPos;
    private float currLinearPos;
	private List<float> listInitWidths;
   	/// <summary>
   	/// Scale given to buttons one or more positions away from the scroll position; the peak scale
   	/// is 1.
   	/// </summary>
   	public float minScale;
	
	public GameObject buttonPrefab;
	public int nButtons;
	
	
	
    /// <summary>
    /// Instantiates nButtons children, spaces them out and points their UIButtonMessage target at
    /// this object.
    /// </summary>
    void Start () {
		listInitWidths = new List<float>();
		
		for(int i = 0; i < nButtons; i++) {
			// instantiate
			GameObject obj = GameObject.Instantiate(buttonPrefab) as GameObject;
			obj.transform.parent = transform;
			
			// position
			PackedSprite buttonSprite = obj.GetComponentInChildren(typeof(PackedSprite)) as PackedSprite;
			listInitWidths.Add(buttonSprite.width);
			
			// Button i is shifted i×(width+20) right; e.g. width 100 gives 0, 120, 240.
			buttonSprite.gameObject.transform.localPosition += i * (buttonSprite.width + 20.0f) * Vector3.right;
			
			// associate
			UIButtonMessage buttonMessage = obj.GetComponentInChildren(typeof(UIButtonMessage)) as UIButtonMessage;
			buttonMessage.target = gameObject;
		}	
		
		
    }
    
    /// <summary>
    /// Wraps linearPos into [0,1) first, so 2.3 and -0.7 both act as 0.3; after that only the first
    /// two children can exceed minScale.
    /// </summary>
    void RescalePositionButtons (float linearPos) {
		linearPos = linearPos % 1.0f;
		if(linearPos < 0.0f) {
			linearPos += 1.0f;
		}
		
		int i = 0;
		float fractionalPart;
		foreach(GameObject child in GO.Children(gameObject)) {
			Transform spriteTransform = child.GetComponentInChildren(typeof(PackedSprite)).transform;
			fractionalPart = (float)i - linearPos;
			
			if(fractionalPart >= 0.0f) {
				if(fractionalPart < 1.0f) {
					// Triangle profile that peaks at 0.5: e.g. minScale 0.5 and fractionalPart
					// 0.25 give 0.5 + 0.5×0.5 = 0.75.
					spriteTransform.localScale = (minScale + (1.0f - Mathf.Abs(2.0f * (fractionalPart - 0.5f))) * (1.0f - minScale)) * Vector3.one;
				}
				else {
					spriteTransform.localScale = minScale * Vector3.one;
				}
			}
			else {// fractionalPart < 0.0f
				if(fractionalPart > -1.0f) {
					// Mirror of the positive case, peaking at -0.5.
					spriteTransform.localScale = (minScale + (1.0f - Mathf.Abs(2.0f * (fractionalPart + 0.5f))) * (1.0f - minScale)) * Vector3.one;
				}
				else {
					spriteTransform.localScale = minScale * Vector3.one;
				}
			}
			
			i++;
		}
	}
	
	/// <summary>
	/// The pressed collider's parent is matched against this object's children; if none matches,
	/// the target stays.
	/// </summary>
	private void ButtonHasBeenClicked () {
		GameObject pressedButton = UICamera.lastHit.collider.gameObject;
		MiscHelper.LogWarning("pressedButton: " + pressedButton.name);
		
		int i = 0;
		foreach(GameObject child in GO.Children(gameObject)) {
			if(child == pressedButton.transform.parent.gameObject) {
				targetLinearPos = (float)i;
			}
			
			i++;
		}
	}
	
    void Update()
    {
		// Wrapped distance in [-0.5,0.5); e.g. current 2.9 and target 0 give -0.1.
		if(Mathf.Abs(Mathf.Repeat(currLinearPos - targetLinearPos + 0.5f, 1.0f) - 0.5f) > 0.005f) {
			float fractionalCurrScroll = currLinearPos - Mathf.FloorToInt(currLinearPos);
			float fractionalTargetScroll = targetLinearPos - Mathf.FloorToInt(targetLinearPos);
			if(fractionalCurrScroll < 0.0f) { // actuall test is definitely too complicated...
				fractionalCurrScroll += 1.0f;
			}
			if(fractionalTargetScroll < 0.0f) {
				fractionalTargetScroll += 1.0f;
			}
			
			float distFractionalScroll = fractionalTargetScroll - fractionalCurrScroll;
			// Takes the shorter way round: fractions 0.9 to 0.1 give 0.2 rather than -0.8.
			if(Mathf.Abs(distFractionalScroll) > 0.5f) {
				if(distFractionalScroll > 0.0f) {
					distFractionalScroll -= 1.0f;
				}
				else {
					distFractionalScroll += 1.0f;
				}
			}
			// Distances below 0.1 move as if they were 0.1, so the approach doesn't slow to a
			// crawl near the target.
			if(Mathf.Abs(distFractionalScroll) < 0.1f) {
				distFractionalScroll = 0.1f * Mathf.Sign(distFractionalScroll);
			}
			
			// Moves 5 times the distance per second.
			currLinearPos += distFractionalScroll * 5.0f * Time.deltaTime;
		}
		else {
			// Snaps once within 0.005 of the target, modulo 1 as the approach, so the scroll settles exactly.
			currLinearPos = targetLinearPos;
		}
		
		RescalePositionButtons(currLinearPos);
	}
}
