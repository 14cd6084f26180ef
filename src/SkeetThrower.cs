/*
 * Spawns and scores skeets. ThrowSkeet, called repeatedly by the skeet event, instantiates a skeet
 * with a set velocity and tracks it in a list. ShooterHasShot destroys each tracked skeet within
 * distanceShot of the shot point and adds one to the event's performance for each. Update drops
 * destroyed entries from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkeetThrower : MonoBehaviour {
	public static SkeetThrower manager;
	
	private List<GameObject> listSkeets;

	public Camera cameraGUI;
	public GameObject skeetGOPrefab;
	public float minSkeetSpeed;
	public float maxSkeetSpeed;
	public float minSkeetSpeedAngle;
	public float maxSkeetSpeedAngle;
	
	public float skeetStartPosRelAmpY;
	public float timeBetweenTwoSkeets;
	public float distanceShot;
	
	private string strDebug;
	
	
	void Awake () {
		manager = this;
	
		listSkeets = new List<GameObject>();
	}
		
	void ThrowSkeet () {
		// throw the skeet
		float randomSkeetSpeed = Random.Range(minSkeetSpeed, maxSkeetSpeed);
		// The launch is 20° below horizontal: speed 10 gives a velocity of about (9.40, -3.42, 0).
		float randomSkeetSpeedAngle = 20.0f;
		// Height offset is skeetStartPosRelAmpY times the height gap to the camera; e.g. 0.5 with
		// a gap of 4 gives 2 above the thrower.
		float randomSkeetStartPosY = skeetStartPosRelAmpY * (cameraGUI.transform.position.y - transform.position.y);
		
		// z is midway between the thrower and the GUI camera.
		Vector3 skeetStartPos = new Vector3(transform.position.x, randomSkeetStartPosY + transform.position.y, (transform.position + cameraGUI.transform.position).z / 2.0f); // hack
		GameObject skeetGO = GameObject.Instantiate(skeetGOPrefab, skeetStartPos, Quaternion.identity) as GameObject;
		Rigidbody skeetRigidbody = skeetGO.rigidbody;
		
		skeetGO.transform.position = skeetStartPos;
		
		skeetRigidbody.velocity = new Vector3(randomSkeetSpeed * Mathf.Cos(-randomSkeetSpeedAngle * Mathf.Deg2Rad), randomSkeetSpeed * Mathf.Sin(-randomSkeetSpeedAngle * Mathf.Deg2Rad), 0.0f);
		
		listSkeets.Add(skeetGO);
	}
	
	internal void ShooterHasShot (Vector3 mousePos) {
		Vector3 mouseZeroZedWorldPos = cameraGUI.ScreenToWorldPoint(mousePos); // mousePos has zero z
		foreach(GameObject skeet in listSkeets) {
			if(skeet != null) {
				// A single shot can destroy several skeets and score each one.
				if((mouseZeroZedWorldPos - skeet.transform.position).magnitude < distanceShot) {
					Destroy(skeet);
					AthleticEvent.manager.result.performance++;
				}
			}
		}
	}
	  
    void Start () {
		// Restores normal time flow when the scene starts.
		Time.timeScale = 1.0f;
	}
    
    void Update () {
		// remove all the skeets that have been destroyed
		listSkeets.RemoveAll(item => item == null);
    }
}
