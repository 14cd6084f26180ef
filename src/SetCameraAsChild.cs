/*
 * Reparents this object under the assigned camera at Start, so it follows that camera from then
 * on.
 */
using UnityEngine;

public class SetCameraAsChild : MonoBehaviour
{
	public Camera camera;
	
	void Start () {
		transform.parent = camera.transform;
	}
}
