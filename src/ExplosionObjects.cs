using UnityEngine;

/// <summary>
/// Shows its object and blows its children's rigidbodies away from its centre.
/// </summary>
public class ExplosionObjects : MonoBehaviour {
	public float force = 10;
	public float radius = 10;

	public void Explode() {
		gameObject.SetActive(true);
		foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>()) {
			body.AddExplosionForce(force, transform.position, radius);
		}
	}
}
