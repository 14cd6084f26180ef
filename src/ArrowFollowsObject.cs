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
	}

	void Start() {
	}

	void Update() {
	}
}
