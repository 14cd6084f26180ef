/*
 * Awake registers the object as the static manager, and HurdlesManager calls Init after creating
 * the hurdles.
 */
using UnityEngine;

public class HurdlesFlyingCamera : MonoBehaviour {
	public static HurdlesFlyingCamera manager;
	public Transform target;
	private Transform objective;

	void Awake () {
		manager = this;
	}

	void Update () {
	}

	public void Init() {
	}

	public void InstantiateGFX() {
	}

	public void InstantiateSmiley() {
	}
}
