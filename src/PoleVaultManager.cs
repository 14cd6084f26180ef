/*
 * Pole-vault manager holding a step value from starter through animStart, animEnd, animJump and
 * rotate to jump, along with the pole, the jumper, the camera follower, pivot names, music and
 * timer settings. It also has entry points for the ends of the jumper and pole animations, the
 * pole rotation, the jump and ground contact.
 */
using UnityEngine;

public class PoleVaultManager : MonoBehaviour
{
	public static PoleVaultManager manager;
	
	public enum STEP {starter, animStart, animEnd, animJump, rotate, jump};
	public STEP step;
	
	public PoleVaultPole pole;
	public PoleVaultJumper jumper;
	public PolevaultCameraFollowsTarget cameraFollow;
	
	public string pivotPoleOnJumperName;
	public string pivotJumperOnPoleName;
	
	public AudioSource music;
	
	Camera cameraGUI;
	GameObject limitedTimeCountDownGO;
	public float durationLeftToShowTimer;
	
	void Awake()
	{
	}
	
	public void Init()
	{
	}
	
	public void JumperAnimationStartEnded()
	{
	}
	
	public void PoleAnimationStartEnded()
	{
	}
	
	public void PoleAnimationJumpEnded()
	{
	}
	
	public void PoleRotationEnded()
	{
	}
	
	public void LetsJump()
	{
	}
	
	void ActionIsOver()
	{
	}
	
	public void JumperTouchedSomeGroundCollider(Collider col)
	{
	}
	
	public void InstantiateGFX()
	{
	}
	
	public void InstantiateBooster()
	{
	}
	
	void Update()
	{
	}
}
