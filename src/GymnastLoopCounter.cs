using UnityEngine;

/// <summary>
/// Counts the full turns (loops) its object makes around z.
/// </summary>
public class GymnastLoopCounter : MonoBehaviour {
	public int nLoops;
	float lastAngle;
	float turned;

	void Start() {
		lastAngle = transform.eulerAngles.z;
	}

	void Update() {
		turned += Mathf.DeltaAngle(lastAngle, transform.eulerAngles.z);
		lastAngle = transform.eulerAngles.z;
		nLoops = (int)(Mathf.Abs(turned) / 360);
	}
}
