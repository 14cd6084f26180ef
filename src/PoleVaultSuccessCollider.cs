/*
 * Raises jumperEnteredCollider when a collider carrying PoleVaultDetectJumperCollision enters this
 * trigger; the flag then stays true, since nothing here resets it.
 */
using UnityEngine;

public class PoleVaultSuccessCollider : MonoBehaviour
{
	public static PoleVaultSuccessCollider manager;
	public bool jumperEnteredCollider;
	
	void Awake()
	{
		manager = this;
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.GetComponent<PoleVaultDetectJumperCollision>() != null)
			jumperEnteredCollider = true;
	}
}
