using UnityEngine;

/// <summary>
/// Holds the javelin's trail renderer and the graphics that are spawned from the loaded media
/// packages.
/// </summary>
public class Javelin : MonoBehaviour {
  public TrailRenderer trailRenderer;
  GameObject javelinGfxGO;
  /// <summary>
  /// Set by the thrower at the release: the flight's velocity and where the javelin left the hand.
  /// </summary>
  [HideInInspector]
  public Vector3 velocity;
  [HideInInspector]
  public Vector3 throwPosition;
  
  public void Init() {
  }
  
  /// <summary>
  /// Once released the javelin flies under gravity, pointing along its velocity. Once the event
  /// reaches its end step nothing more happens here.
  /// </summary>
  void Update() {
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }      
    if (JavelinThrower.manager.step == JavelinThrower.STEP.animReaction) {
      velocity += Physics.gravity * Time.deltaTime;
      transform.position += velocity * Time.deltaTime;
      transform.forward = velocity;
    }
  }
  
  void ActionIsOver() {
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }       
  }
  
  /// <summary>
  /// The flying javelin touches the ground: the throw is over.
  /// </summary>
  void OnTriggerEnter(Collider col) {
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }       
    if (JavelinThrower.manager.step == JavelinThrower.STEP.animReaction) {
      trailRenderer.enabled = false;
      AthleticEvent.manager.ActionIsOver();
    }
  }
  
  public void InstantiateGFX() {
    Debug.Log("--- InstantiateGFX for Javelin");    
    // GetMedia needs the media dictionary to be built already, so this can only run after
    // MediaManagerIsReady.
    GameObject ressourceGameObject = MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Javelin"));
    javelinGfxGO = (GameObject)Instantiate(ressourceGameObject, transform.position, Quaternion.identity);
    
    // Only the "Javelin_GFX" child is moved under this transform; the rest of the clone stays at
    // the root of the scene.
    GameObject javelinGO = javelinGfxGO.FindInChildren("Javelin_GFX"); 
    javelinGO.transform.parent = transform;
    javelinGO.transform.localPosition = Vector3.zero;    
  }
  
  /// <summary>
  /// Each call spawns a new booster and overwrites currBooster without destroying the one before
  /// it.
  /// </summary>
  public void InstantiateBooster() {
    Debug.Log("--- InstantiateBooster");
     
    GameObject ressourceGameObject = null;
    // If the booster type is neither booster_1 nor booster_2, there is no booster to attach.
    if (AthleticEvent.manager.typeCurrentBooster == AthleticEvent.TYPE_CURRENT_BOOSTER.booster_1) {
      ressourceGameObject = MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Booster1"));
    } else 
    if (AthleticEvent.manager.typeCurrentBooster == AthleticEvent.TYPE_CURRENT_BOOSTER.booster_2) {    
      ressourceGameObject = MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Booster2"));
    }
    if (ressourceGameObject == null) {
      return;
    }
    
    AthleticEvent.manager.currBooster = (GameObject)Instantiate(ressourceGameObject, Vector3.zero, Quaternion.identity);       
    AthleticEvent.manager.currBooster.transform.parent = transform;
    // Offsets the booster half a unit along local -z.
    AthleticEvent.manager.currBooster.transform.localPosition = new Vector3(0, -0.0f, -0.5f);    
    AthleticEvent.manager.currBooster.transform.localScale = Vector3.one * JavelinVariables.manager.boosterScale;
  }
  
}
