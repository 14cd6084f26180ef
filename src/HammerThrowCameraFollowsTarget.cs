/*
 * Camera follow for the hammer throw. Awake disables it, and Init waits for the event and thrower
 * managers, then targets the thrower and enables it, so FixedUpdate only tracks after that.
 */
using UnityEngine;
using System.Collections;

public class HammerThrowCameraFollowsTarget : MonoBehaviour {
	public string targetName;
	private Transform target;
	public bool lookAtTarget;
	
	private float minYDistWithHammer;
	
	public void Init () {
		StartCoroutine(this.Coroutine_Init());
	}
	
	private IEnumerator Coroutine_Init() {
		while (HammerThrowEvent.manager == null) yield return null;
		while (HammerThrower.manager == null)   yield return null;
		
		this.target = HammerThrower.manager.transform;
		this.minYDistWithHammer = HammerThrowVariables.manager.maxYDistWithHammer - 17;
		enabled = true;
	}
	
	void Awake () {
		enabled = false;
	}
	
	public void Follow() {
		// The camera sits at the target's y plus the offset when the offset is positive, otherwise
		// at y. maxYDistWithHammer 20 gives +3, and 10 gives +0.
		float y = Mathf.Max(target.position.y, target.position.y + minYDistWithHammer);
		transform.localPosition = new Vector3(0, y, transform.localPosition.z);
	}
	
	void FixedUpdate() {
		Follow();
	}
}
