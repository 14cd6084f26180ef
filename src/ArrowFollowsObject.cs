using UnityEngine;

public class ArrowFollowsObject : MonoBehaviour {
	public enum TYPE
	{
		top,
		circular
	}

	public TYPE type;
	bool display;
	public bool wink;
	public float appearAfterDuration;
	public float duration;
	public float maxScale;
	public Transform target;
	/// <summary>
	/// This hides the inherited Component.renderer property inside this class.
	/// </summary>
	MeshRenderer renderer;

	void Appear() {
		display = true;
		renderer.enabled = true;
	}

	void Start() {
		renderer = GetComponent<MeshRenderer>();
		renderer.enabled = false;
		Invoke("Appear", appearAfterDuration);
	}

	/// <summary>
	/// Once shown, a top arrow stays over the target at its own height.
	/// </summary>
	void Update() {
		if (display && type == TYPE.top)
			transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
	}
}
