/*
 * Each LateUpdate copies the target's X and Z and keeps this object's own height.
 */
using UnityEngine;

public class KeepAboveObject : MonoBehaviour {
  public Transform target;
  public string targetName;
  
  void LateUpdate () {
    transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
  }
}
