using UnityEngine;

public class Gymnast : MonoBehaviour {
	public GameObject ribbon;
	public Material ribbonMaterial;
	private VectorLine line;
	
	public float lengthRibbonLink;
	public int maxRibbonLinks;
	public int nSegmentsDisplayRibbon;
	
	// Use this for initialization
	void Start () {
		// Adds a GymnastLoopCounter to each direct child.
		foreach(Transform tr in transform) {
			tr.gameObject.AddComponent<GymnastLoopCounter>();
		}
	}
	
	void Update () {
		if (GroundGymEvent.manager == null) return;
	}
	
	void FixedUpdate() {
	}
}
