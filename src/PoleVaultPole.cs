/*
 * Holds the pole's bend and oscillate clips, a handle with its name, the current rotation angle
 * and bend rate, and the booster material, atom prefab and cycling speed.
 */
using UnityEngine;

public class PoleVaultPole : MonoBehaviour
{
	public Animation animationPole;
	public string clipAnimBend;
	public string clipAnimOscillate;
	
	Quaternion initRot;
	
	public string handleOnPoleName;
	public Transform handleOnPole;
	
	float currPoleRotAngle;
	float currBendRate;
	
	public float boosterMaterialCyclingSpeed;
	Material boosterMaterial;
	public string boosterAtomParent;
	public GameObject boosterAtomGOPrefab;
	
	GameObject poleGfxGO;
}
