/*
 * Places the tip once from a GUI-camera ray at 35% of the screen width, then circles finger around
 * it at radius, with speed in radians per second.
 */
using UnityEngine;

public class RotatingFingerTip : MonoBehaviour
{
	public static RotatingFingerTip manager;
	public Camera cameraGUI;
	public Transform finger;
	public float radius;
	public float speed;
	
	float angle;
	
	void Awake()
	{
		manager = this;
	}
	
	void Start()
	{
		PositionTip();
	}
	
	void OnEnable()
	{
	}
	
	void PositionTip()
	{
		transform.localPosition = cameraGUI.ScreenPointToRay(new Vector3(0.35f * Screen.width, 0f, 150f)).origin;
		// Subtracting the local y sets the tip's height to 0, and x shifts by 0.02.
		transform.localPosition -= new Vector3(0.02f, transform.localPosition.y, 0f);
	}
	
	void Update()
	{
		// angle keeps growing, but Cos and Sin wrap it, so the finger keeps circling.
		angle += Time.deltaTime * speed;
		finger.localPosition = new Vector3(radius * Mathf.Cos(angle), radius * Mathf.Sin(angle), 0f);
	}
}
