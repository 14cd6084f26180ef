using UnityEngine;

public class BMXArrival : MonoBehaviour {
	// Use this for initialization
	void Start () {   
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D col) {
		// The layer is compared by number, so moving the BMXBiker layer breaks arrival.
		if(col.gameObject.layer == 15) // BMXBiker layer
		{
			print ("Player has arrived");
			// Disabling the follow script leaves the camera where it was at arrival.
			Camera.main.transform.parent.GetComponent<BMXCameraFollow>().enabled = false;
			EventRunManager.manager.PlayerIsThere();
		}
	}
}
