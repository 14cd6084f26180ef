using UnityEngine;

/// <summary>
/// Scales a quad to the screen, using the stored orientation.
/// </summary>
public class RescaleQuadToFitScreenSize : MonoBehaviour
{
	ScreenOrientation screenOrientation;
	
	public void SetScreenOrientation(ScreenOrientation orientation)
	{
		screenOrientation = orientation;
	}
	
	/// <summary>
	/// Fills the main camera's view, as the screen will be once turned to the stored orientation.
	/// </summary>
	void Start()
	{
		float aspect = (float)Screen.width / Screen.height;
		if ((screenOrientation == ScreenOrientation.Portrait || screenOrientation == ScreenOrientation.PortraitUpsideDown) == (aspect > 1f))
			aspect = 1f / aspect;
		float height = 2f * Camera.main.orthographicSize;
		transform.localScale = new Vector3(height * aspect, height, 1f);
	}
}
