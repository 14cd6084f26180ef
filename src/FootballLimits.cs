/*
 * Start places two limit trails, each 0.2 above the local position of one limit, left first and
 * then right. Both are added to the football event's listTrailsLimitsGO, so the event manager must
 * exist by then.
 */
using UnityEngine;

public class FootballLimits : MonoBehaviour {
	public Transform limitLeft;
	public Transform limitRight;
	
	public void Init() {

	}

	void Start () {
		for (int i = 0; i < 2; ++i) {
			Vector3 posTrail = limitRight.localPosition + Vector3.up * 0.2f;
			if (i == 0) {
				posTrail = limitLeft.localPosition + Vector3.up * 0.2f;
			}
			GameObject trailGO =  GFXManager.manager.AddPropAt("trail_ball_limit",
										LAYER.gfx3D,
										posTrail,
										Quaternion.identity,
										null,
										true);
			FootballEvent.manager.listTrailsLimitsGO.Add(trailGO);
		}
	}
}
