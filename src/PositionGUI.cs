using UnityEngine;

/// <summary>
/// Places a GUI object at one of nine screen anchors, shifted by the screen and z offsets.
/// </summary>
public class PositionGUI : MonoBehaviour
{
	public enum SCREEN_REL_POS {bottomCenter, bottomRight, bottomLeft, topCenter, topRight, topLeft, middleCenter, middleRight, middleLeft};
	
	public Camera cameraGUI;
	public SCREEN_REL_POS screenRelPos;
	public float offsetScreenX;
	public float offsetScreenY;
	public float offsetZ;
	
	void Start()
	{
		// Anchor x: center, right, left; anchor y: bottom, top, middle (the enum's order).
		int i = (int)screenRelPos;
		Vector3 p = new Vector3(new float[] {0.5f, 1f, 0f}[i % 3] * Screen.width + offsetScreenX, new float[] {0f, 1f, 0.5f}[i / 3] * Screen.height + offsetScreenY, offsetZ);
		transform.position = cameraGUI.ScreenToWorldPoint(p);
	}
}
