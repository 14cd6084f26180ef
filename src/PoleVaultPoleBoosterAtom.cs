/*
 * One booster atom, set by an amplitude and a speed.
 */
using UnityEngine;

public class PoleVaultPoleBoosterAtom : MonoBehaviour
{
	public float amplitude;
	public float speed;
	
	void Start()
	{
	}
	
	public void InstantiateGFX()
	{
	}
	
	void Update()
	{
	}
}
