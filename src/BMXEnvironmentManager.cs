using UnityEngine;
using System.Collections.Generic;

public class BMXEnvironmentManager : MonoBehaviour {
	public static BMXEnvironmentManager manager;
	
	List<GameObject> listElements;
	public float elementWidth;
	public int nElementsToDisplay;
	public float offsetX;
	GameObject fencesFlagsGO;
	bool bigJumpDone;
	
	void Awake()
	{
		// Set in Awake so other scripts can use it from their Start. With several instances the
		// last one awakened wins.
		manager = this;
	}
	
	// Use this for initialization
	public void Init () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
