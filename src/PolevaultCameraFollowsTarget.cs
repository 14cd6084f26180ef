/*
 * Camera follower with a target and a minimum vertical distance to the jumper.
 */
using UnityEngine;

public class PolevaultCameraFollowsTarget : MonoBehaviour
{
	public Transform target;
	float minYDistWithJumper;
}
