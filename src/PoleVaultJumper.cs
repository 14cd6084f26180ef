/*
 * Holds the pole-vault jumper's state: booster coefficients, animation clip names with a reference
 * run speed, the shadow and trail, grab and lock flags, a finger id, and leg, tibia and arm bones,
 * each paired with the string name set for it.
 */
using UnityEngine;

public class PoleVaultJumper : MonoBehaviour
{
	float boosterCoef1;
	bool boosterCoef1SetupOK;
	float boosterCoef2;
	bool boosterCoef2SetupOK;
	
	Quaternion initRot;
	
	public Camera cameraGUI;
	public Transform centerPoint;
	
	public Animation animationJumper;
	float clipAnimRunInitSpeed;
	public string clipAnimRun;
	public float refVelocityAnimRun;
	public string clipAnimBend;
	public string clipAnimFly;
	public string clipAnimReception;
	
	public Transform shadow;
	public TrailRenderer trail;
	
	/// <summary>
	/// HideInInspector keeps this public flag out of the inspector, while other scripts can still
	/// set it.
	/// </summary>
	[HideInInspector] public bool hasBeenGrabbed;
	
	public Transform rotationPoint;
	public GameObject fingerWave;
	
	float performance;
	GameObject jumperGfxGO;
	bool jumperLocked;
	int fingerID;
	
	public float bendingCoef;
	
	public string boneLegLeftName;
	public string boneLegRightName;
	public string boneTibiaLeftName;
	public string boneTibiaRightName;
	public string boneArmsName;
	
	float distanceLegTibiaRight;
	float distanceLegTibiaLeft;
	
	Transform boneLegLeft;
	Transform boneLegRight;
	Transform boneTibiaLeft;
	Transform boneTibiaRight;
	Transform boneArms;
	
	float minDistBassinHands;
	bool stretched;
}
