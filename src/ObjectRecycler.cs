/*
 * Declares a pool of copies of a prefab with an event reporting available and total counts; its
 * methods have empty bodies.
 */
using System.Collections.Generic;

using UnityEngine;

public class ObjectRecycler : MonoBehaviour {
  public delegate void ObjectRecyclerChangedEventHandler(int available, int total);
  
  List<GameObject> objectList;
  public string prefabName;
  public GameObject prefabToRecycle;
  public int ntotalObjectsAtStart;
  int counter;
  
  public event ObjectRecyclerChangedEventHandler onObjectRecylerChanged;
  
  public void InitObjectRecycler() {
  }
  
  void InfoChangedEvent() {
  }
  
  public void FreeAllObjects() {
  }
  
  public void FreeObject(GameObject objectToFree) {
  }
}
