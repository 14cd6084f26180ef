/*
 * Finds the scene object named Camera_Background at Start and keeps its Camera component.
 */
using UnityEngine;

public class JavelinBackgroundControler : MonoBehaviour {
  Ray ray;
  Camera cameraBckg;
  
  

  void Update () {
  }

	void Start () {
    cameraBckg = GameObject.Find("Camera_Background").GetComponent<Camera>();  
	}
	
	void OnDrawGizmos() {
  }
	
	
}
