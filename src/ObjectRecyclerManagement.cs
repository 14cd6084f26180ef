/*
 * Holds an array of recyclers and a string-keyed dictionary of them; Awake, Init and
 * FreeAllObjects have empty bodies.
 */
using System.Collections.Generic;

using UnityEngine;

public class ObjectRecyclerManagement : MonoBehaviour {
  public static ObjectRecyclerManagement manager = null;
  
  public ObjectRecycler[] recyclers;
  Dictionary<string, ObjectRecycler> dicoRecyclers;
  
  void Awake () {
  }
  
  public void FreeAllObjects() {
  }
  
  public void Init() {
  }
}
