/*
 * Logs the name of each 2D trigger collider this object enters.
 */
using UnityEngine;

public class BMXBikerColliderRelay : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col) {
		print("OnTriggerEnter (BMX) col.name="+col.name);
	}
}
