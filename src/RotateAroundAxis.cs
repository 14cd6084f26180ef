/*
 * Spins the object about its local y axis at rotSpeed degrees per second.
 */
using UnityEngine;

public class RotateAroundAxis : MonoBehaviour
{
	public float rotSpeed;
	
	void Update()
	{
		transform.Rotate(new Vector3(0, rotSpeed * Time.deltaTime, 0));
	}
}
