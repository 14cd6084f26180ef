/*
 * Holds a flag renderer reference; Start and Update have empty bodies.
 */
using UnityEngine;

public class MenuPlayerInfos : MonoBehaviour {
  public MeshRenderer rendererFlag;
  
  void Start () {
  }
  
  void Update () {
  }
}
