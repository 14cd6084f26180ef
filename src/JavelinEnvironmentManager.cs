/*
 * Registers itself as the static manager in Awake and, in Init, spawns the fences-and-flags prefab
 * with no parent at world position zero.
 */
using System.Collections.Generic;

using UnityEngine;

public class JavelinEnvironmentManager : MonoBehaviour {
  public static JavelinEnvironmentManager manager = null;
  
  List<GameObject> listElements;
  
  public float elementWidth;
  
  public int nElementsToDisplay;
  
  GameObject fencesFlagsGO;
 
  void Awake () {
    manager = this;
  }
  
  public void Init() {
    fencesFlagsGO = Instantiate(MediaManager.manager.GetMedia("Prefab_FencesFlags")) as GameObject;
    fencesFlagsGO.transform.localPosition = Vector3.zero;        
  }
	
	
	void Update () {
		
	}
}
