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
	}
}
