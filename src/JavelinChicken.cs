/*
 * Sets up the chicken figure of the javelin event. Awake registers it on the event manager;
 * InstantiateGFX clones the Chicken prefab, moves its Chicken child under this object and caches
 * its Animation and all mesh and skinned renderers; Init stores the start rotation and stops the
 * plume particles. DisplayChicken toggles the cached renderers, so InstantiateGFX must have run
 * before it.
 */
using UnityEngine;

public class JavelinChicken : MonoBehaviour {
  public Animation animationChicken;
  public string clipAnimRun;
  public float refVelocityAnimRun;
  public string clipAnimJump;
  public string clipAnimEnd;
  public float refVelocityAnimEnd;
  
  Quaternion startRotation;
  
  public float distToRunStart;
  
  public ParticleEmitter plumes;
  MeshRenderer[] meshRenderers;
  SkinnedMeshRenderer[] skinnedMeshRenderers;  
  
  void Awake() {
    JavelinThrowEvent.manager.chicken = this;
    
  }
    
  public void Init() {
    startRotation = transform.rotation;
    
    plumes.emit = false;
  }
    
  void DisplayChicken(bool display) {
    foreach(MeshRenderer mr in meshRenderers) {
      mr.enabled = display;
    }
    foreach(SkinnedMeshRenderer mr in skinnedMeshRenderers) {
      mr.enabled = display;
    }   
  }
  
  public void InstantiateGFX() {
    Debug.Log("--- InstantiateGFX for JavelinChicken");
    GameObject chickenCloneGO = (GameObject)Instantiate(MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Chicken")));
    // Only the Chicken child is moved under this object; the rest of the clone stays where it was
    // made.
    GameObject chickenGO = chickenCloneGO.FindInChildren("Chicken");    
    
    // the thrower is child of anonther GO to be able to determine an arbitrary automatic rotation axis
    chickenGO.transform.parent = transform;
    // A zero local offset places the figure at this object's origin.
    chickenGO.transform.localPosition = new Vector3(0, 0, 0);
    
    animationChicken = chickenGO.GetComponent<Animation>();
    meshRenderers = chickenGO.GetComponentsInChildren<MeshRenderer>();                   
    skinnedMeshRenderers = chickenGO.GetComponentsInChildren<SkinnedMeshRenderer>();             
  }      
}
