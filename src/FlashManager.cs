/*
 * Fires flashes at fixed spots. Start fires one at every spot. Update fires one at a spot when the
 * target is within distancePlayFlash of it, and one cooldown of durationBetweenFlashes is shared
 * across all the spots.
 */
using UnityEngine;

public class FlashManager : MonoBehaviour {
	public Transform[] flashSpots;
	public Transform target;
	public string targetName;
	public float distancePlayFlash;
	public float durationBetweenFlashes;
	
	private float nextTimeFlash;
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < flashSpots.Length; ++i) {
			if (target != null) {
				if (Vector3.Distance(target.position, flashSpots[i].position) < distancePlayFlash) {
					if (Time.time > nextTimeFlash) {
						nextTimeFlash = Time.time + durationBetweenFlashes;
						GFXManager.manager.AddFlashAt(flashSpots[i].position);
					}
				}
			}
			else {
				// Until a target is set, the pass for each spot looks it up by targetName with
				// GameObject.Find, so with no spots no lookup happens.
				if (targetName != null && targetName.Length > 0) {
					GameObject go = GameObject.Find(targetName);
					if (go != null)
						target = go.transform;
				}
			}
		}
	}
	
	void Start() {
		nextTimeFlash = 0;
		for (int i = 0; i < flashSpots.Length; ++i) {
			GFXManager.manager.AddFlashAt(flashSpots[i].position);
		}
	}
}
