/*
 * Pole with its own five-step enum, its length, rotation angle and speed, the transforms of its
 * parts and the jumper, and a jumper lock flag.
 */
using UnityEngine;

public class Pole_old : MonoBehaviour
{
	public enum STEP {starter, animStart, animEnd, rotate, jump};
	STEP step;
	
	public PolevaultCameraFollowsTarget cameraFollow;
	
	float maxLengthPole;
	float currPoleLength;
	float currPoleRotAngle;
	float currPoleRotSpeed;
	
	public Transform pole;
	public Transform lowPart;
	public Transform highPart;
	public Transform midPoint;
	public Transform jumper;
	public Transform jumperParentOnPole;
	
	Quaternion jumperInitLocalRot;
	bool jumperLocked;
}
