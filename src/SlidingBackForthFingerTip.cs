/*
 * Shows a finger hint that swings back and forth. It is placed once near the bottom at 35% of
 * screen width. Each frame the finger's local x is radius times the cosine of an angle growing by
 * speed per second.
 */
using System.Timers;
using UnityEngine;

public class SlidingBackForthFingerTip : MonoBehaviour {
	public static SlidingBackForthFingerTip manager;
	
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
		transform.localPosition = cameraGUI.ScreenPointToRay(new Vector3(0.35f * Screen.width, 0f, 150f)).origin;
		// Moves 0.02 left and drops y to 0.
		transform.localPosition -= new Vector3(0.02f, transform.localPosition.y, 0f);
	}
	
	void Update () {
		// E.g. radius 0.1 swings x between -0.1 and 0.1.
		angle += Time.deltaTime * speed;
		finger.localPosition = new Vector3(radius * Mathf.Cos(angle), 0f, 0f);
	}	
}
