/*
 * An opponent that moves forward at distance divided by duration while the event has begun and is
 * not stopped, spinning its medals about world up. Init must set the speed first: 100 over 10 s
 * gives 10 per second.
 */
using UnityEngine;

public class HurdlesOpponent : MonoBehaviour {
	public float duration;
	float speed;
	public float distance;
	
	public GameObject[] medalsGO;
	public float speedRotMedal;
	public void Init() {
		speed = (1 / duration) * distance;
	}

	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
		if (HurdleEvent.manager != null) {
			if (HurdleEvent.manager.beginEvent && !HurdleEvent.manager.isStopped) {
				transform.position += Vector3.forward * speed * Time.deltaTime;
				foreach (GameObject medalGO in medalsGO) {
					medalGO.transform.Rotate(0, 90 * speedRotMedal * Time.deltaTime, 0, Space.World);
				}
			}
		}
	}
}
