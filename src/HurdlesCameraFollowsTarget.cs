/*
 * Camera that follows the runner. LateUpdate sets x to laneSide, which is 3 after Start or Init,
 * and sets y to the target's y plus any positive distanceAhead, but never below the y that Init
 * recorded. z stays at least 15 farther from the origin than the target, on the camera's own side.
 */
using UnityEngine;

public class HurdlesCameraFollowsTarget : MonoBehaviour {
	public Transform target;
	public float laneSide;
	public float distanceAhead;
	
	private float minPosY;
	
	void Awake () {
	}
	
	public void Init() {
		SwitchLane();
		
		minPosY = transform.position.y;
	}
	
	private void SwitchLane() {
		laneSide = 3;
	}
	
	void Start () {
		SwitchLane();
	}
	
	void LateUpdate() {
		float y = Mathf.Max(target.position.y, target.position.y + distanceAhead);
		transform.position = new Vector3(laneSide,
		                                 Mathf.Max(y, minPosY),
		                                 Mathf.Max(Mathf.Abs(transform.position.z), Mathf.Abs(target.position.z) + 15) * Mathf.Sign(transform.position.z));
	}
}
