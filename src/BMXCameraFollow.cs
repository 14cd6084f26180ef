/*
 * Moves a camera after a target with an eased offset, changes the height offset when the rider
 * flies or lands, and can swing the camera's z offset out and back over a given duration.
 */
using UnityEngine;
using System.Collections;

public class BMXCameraFollow : MonoBehaviour {
	
	public Transform target;
	public bool lookAtTarget;
	public float refOffsetPosX;
	public float refOffsetPosY;
	public float lerpOffsetSpeed;
	float cameraZOffset;
	public float maxZPosAmp;
	
	// Use this for initialization
	void Start () {
		cameraZOffset = 0;
		if(target != null)
		{
			transform.position = target.position + new Vector3(refOffsetPosX, refOffsetPosY, cameraZOffset);
		}
		else
			transform.position = new Vector3(10f, 5.2f, 0f);
	}
	
	void LateUpdate () {
		// The camera eases toward the reference offset from the target, z offset included.
		if(target != null)
		{
			// Vector3.Lerp clamps the fraction, so lerpOffsetSpeed × deltaTime at 1 or above snaps
			// to the offset point.
			transform.position = Vector3.Lerp(transform.position, target.position + new Vector3(refOffsetPosX, refOffsetPosY, cameraZOffset), lerpOffsetSpeed*Time.deltaTime);
			if(lookAtTarget)
				transform.LookAt(target);
		}
	}
	
	public void AnimateZ(float duration)
	{
		StartCoroutine(AnimateZCoroutine(duration));
	}
	
	IEnumerator AnimateZCoroutine(float duration)
	{
		float da = Time.deltaTime;
		float a=1.0f-Time.deltaTime;
		float z;
		while(a>0)
		{
			// The parameter a falls from just under 1 to 0 by the first frame's deltaTime /
			// duration per frame. The sign flips at a = 0.5, e.g. a = 0.25 gives +2.93 and a =
			// 0.75 gives −min(17.07, maxZPosAmp).
			z = Mathf.Min((1-Mathf.Cos(a*Mathf.PI))*10, maxZPosAmp);
			cameraZOffset = -Mathf.Sign((2*a)-1)*z;
			a -= da/duration;
			yield return null;
		}
		cameraZOffset = 0;
	}
	
	public void BMXIsFlying(float coefLerp = 1)
	{
		// Each call multiplies the speed again, so factors other than 1 compound.
		lerpOffsetSpeed *= coefLerp;
		refOffsetPosY = 2.5f;
		lookAtTarget = true;
	}
	
	public void BMXIsGrounded()
	{
		refOffsetPosY = 2.3f;
		lookAtTarget = true;
	}
	
	public void SetPosition(Vector3 pos)
	{
		transform.position = pos;
	}
}
