using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the race track: start, middle pieces, arrival, rails and finish flags.
/// </summary>
public class HurdlesTrackManager : MonoBehaviour {
	public Transform trackArrival;
	
	GameObject trackStartGFX;
	GameObject trackArrivalGFX;
	List<GameObject> listTrackMiddlesGFX; // including trackStartGFX but not including trackArrivalGFX

	// rails and side flags
	List<GameObject> listRailsCameraGFX;

	// finish line
	List<GameObject> listFenceFlagsGFX;

	void CreateTrack() {
		listRailsCameraGFX = new List<GameObject>();
	}

	public void Init() {
		listFenceFlagsGFX = new List<GameObject>();
	}
	
	public void InstantiateGFX() {
		CreateTrack();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
