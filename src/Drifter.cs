/*
 * Gives a rigidbody a random starting velocity and spin, each axis drawn uniformly within plus or
 * minus its range.
 */
using UnityEngine;

public class Drifter : MonoBehaviour 
{
	public float initVelocityRange = 2.0f;
	public float initAngularVelocityRange = 5.0f;

	// Use this for initialization
	void Start () 
	{
		// The axes are drawn separately, so the speed can reach about √3 times the range, e.g.
		// 3.46 for a range of 2.
		GetComponent<Rigidbody>().velocity = new Vector3(Random.Range(-initVelocityRange, initVelocityRange), Random.Range(-initVelocityRange, initVelocityRange), Random.Range(-initVelocityRange, initVelocityRange));
		GetComponent<Rigidbody>().angularVelocity = new Vector3(Random.Range(-initAngularVelocityRange, initAngularVelocityRange), Random.Range(-initAngularVelocityRange, initAngularVelocityRange), Random.Range(-initAngularVelocityRange, initAngularVelocityRange));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
