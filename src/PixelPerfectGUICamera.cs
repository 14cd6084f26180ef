using UnityEngine;

/// <summary>
/// GUI camera fitting: the vertical field of view seen at the reference distance.
/// </summary>
public class PixelPerfectGUICamera : MonoBehaviour
{
	public float yFOVAtReferenceDistance;
}
