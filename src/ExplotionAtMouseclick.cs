using UnityEngine;

public class ExplotionAtMouseclick : MonoBehaviour 
{
	Rigidbody[] rigidbodies;
	public float force = 10;
	public float radius = 10;

	// Use this for initialization
	void Start () 
	{
		// Only rigidbodies that exist at Start are captured. Later ones are not in the array.
		rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
	}
	
	// Update is called once per frame
	void Update () {
		// A click blows every captured rigidbody away from the clicked point.
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			foreach(Rigidbody body in rigidbodies)
				body.AddExplosionForce(force, clickPos, radius);
		}
	}
}
