using UnityEngine;

/// <summary>
/// Scales a quad to the screen, using the stored orientation.
/// </summary>
public class RescaleQuadToFitScreenSize : MonoBehaviour
{
	ScreenOrientation screenOrientation;
	
	public void SetScreenOrientation(ScreenOrientation orientation)
	{
	}
	
	void Start()
	{
	}
}
