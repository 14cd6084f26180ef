using UnityEngine;
using System.Collections.Generic;

public class BMXDinosaureManager : MonoBehaviour {
	public string[] dinosaurePrefabNames;
	List<GameObject> listDinosaures;
	public int nDinosaures;
	public GameObject landscape;
	MeshCollider landscapeCollider;
	
	// Use this for initialization
	public void Init () {
		// Init must be called explicitly; Start does no setup.
		listDinosaures = new List<GameObject>();
		
		// The landscape needs a MeshCollider, otherwise the field stays null.
		landscapeCollider = landscape.GetComponent<MeshCollider>();

	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
