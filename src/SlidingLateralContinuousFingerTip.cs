/*
 * Shows a finger hint placed near the bottom at 25% of screen width. Each frame the finger's local
 * y is -radius times the sine of an angle falling by speed per second, so it bobs up and down.
 */
using UnityEngine;

public class SlidingLateralContinuousFingerTip : MonoBehaviour {
	public static SlidingLateralContinuousFingerTip manager;
	
	public Camera cameraGUI;
	public Transform finger;	
	public float radius;	
	public float speed;
	
	private float angle;	
	
	void Awake () {
		manager = this;
	}
	
	void Start () {
		PositionTip();
	}
	
	void OnEnable () {
	}
	
	private void PositionTip () {
		transform.localPosition = cameraGUI.ScreenPointToRay(new Vector3(0.25f * Screen.width, 0f, 150f)).origin;
		// Moves 0.02 left and drops y to 0.
		transform.localPosition -= new Vector3(0.02f, transform.localPosition.y, 0f);
	}
	
	void Update () {
		angle -= Time.deltaTime * speed;
		finger.localPosition = new Vector3(0f, - radius * Mathf.Sin(angle), 0f);
	}	
}
