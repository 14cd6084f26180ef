/*
 * Places a hint on screen once at Start, at 80% of width and 70% of height through the GUI camera.
 * Each frame a small Perlin-noise offset wobbles rotatingPoint, while toBeShaken rocks around its
 * up axis.
 */
using UnityEngine;
 
public class ShakeDeviceTip : MonoBehaviour
{
	public static ShakeDeviceTip manager;
	
	private Perlin noise;
	
	public Camera cameraGUI;
	public Transform toBeShaken;
	public float speed;
	public bool applyRandomPosOffset;
	public float ampRotShake;
	public float speedRotShake;
	public Transform rotatingPoint;
	
	void Awake () {
		manager = this;
	}
	
	void Start () {
		PositionTip();
	}
	
	void OnEnable () {
	}
	
	private void PositionTip () {
		transform.localPosition = cameraGUI.ScreenPointToRay(new Vector3(0.8f * Screen.width, 0.7f * Screen.height, 150f)).origin;
		// A negative y is raised to 0, so the tip stays at or above the origin height.
		if(transform.localPosition.y < 0f) {
			transform.localPosition -= new Vector3(0f, transform.localPosition.y, 0f);
		}
	}
	
	void Update () {
		// Noise is centred near 0 by subtracting 0.5 and sampled along separate axes for x and y,
		// then scaled by 0.01.
		float nextValX = Mathf.PerlinNoise(speed * Time.fixedTime, 0.0f) - 0.5f;
		float nextValY = Mathf.PerlinNoise(0.0f, speed * Time.fixedTime) - 0.5f;
		rotatingPoint.localPosition = 0.010f * new Vector3(nextValX, nextValY, 0.0f);
		
		toBeShaken.up = transform.up;
		// toBeShaken first takes this object's up, then turns by ampRotShake times
		// MiscHelper.Sin01 of the time about its up axis.
		toBeShaken.localRotation *= Quaternion.AngleAxis(ampRotShake * MiscHelper.Sin01(speedRotShake * Time.time), Vector3.up);
	}
}
