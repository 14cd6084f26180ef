using UnityEngine;

/// <summary>
/// Holds the prop's position; followers write Pos and it is applied to the transform after they move.
/// </summary>
public class Prop : MonoBehaviour {
	public Vector3 Pos;

	void Awake() {
		Pos = transform.position;
	}

	void LateUpdate() {
		transform.position = new Vector3(Pos.x, Pos.y, transform.position.z);
	}
}
