/*
 * When the hurdle is hit through HurdleWasHit, it spawns a copy of the manager's hurdle prefab at
 * its own position. Over a random duration it tips that copy over, sliding it back a random
 * distance in x and down by 0.6, and then destroys the copy.
 */
using UnityEngine;
using System.Collections;

public class Hurdle : MonoBehaviour {
	public float minDurationTipOver = 1f;
	public float maxDurationTipOver = 1.5f;
	public float minDistanceMoveHurdle = 1f;
	public float maxDistanceMoveHurdle = 2f;
	
	void Start() {

	}
	
	void HurdleWasHit (float runnerRelSpeed) {
		GameObject go = (GameObject) Instantiate(HurdlesManager.manager.hurdlePrefab, transform.position, Quaternion.identity);

		StartCoroutine(this.HurdleWasHitCoroutine(
			runnerRelSpeed,
			Random.Range(this.minDurationTipOver, this.maxDurationTipOver),
			Random.Range(this.minDistanceMoveHurdle, this.maxDistanceMoveHurdle),
			go
		));
	}
	
	private IEnumerator HurdleWasHitCoroutine(
		float runnerRelSpeed,
		float duration,
		float distance,
		GameObject go)
	{
		// The copy ends distance units lower in x and 0.6 lower in y than this hurdle.
		Vector3 destination = new Vector3(this.transform.position.x - distance, this.transform.position.y - 0.6f, this.transform.position.z);

		Vector3 currPos = go.transform.position;
		float dt = 0.03f;
		// t advances by the frame time over duration per step, so the tip-over lasts duration seconds.
		float v = 1 / duration;
		Quaternion currRot = go.transform.rotation;
		Quaternion targetRot = this.transform.rotation;
		Quaternion targetRotReverse = Quaternion.AngleAxis(180, Vector3.up) * targetRot;
		// With duration 1.25 at 50 fps, t grows by 0.016 per frame, so the loop ends after about
		// 63 frames.
		for (float t = 0; t < 1; t = t + v * Time.deltaTime) {
			go.transform.position = Vector3.Lerp(currPos, destination, t);
			go.transform.rotation = Quaternion.Lerp(currRot, targetRot, t);
			go.transform.rotation = Quaternion.Lerp(currRot, targetRotReverse, t);
			// Each frame adds a fresh random 0.5 to 2 in z to the lerped position, so the copy
			// jitters forward without drifting.
			go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z + Random.Range(0.5f, 2));
			// Yielding a float waits one frame.
			yield return dt;
		}
		yield return null;

		// The copy is destroyed one frame after the loop ends.
		Destroy(go);
	}
}
