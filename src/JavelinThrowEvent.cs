using UnityEngine;

/// <summary>
/// The javelin event. It wires together the thrower, javelin, chicken, field and environment.
/// </summary>
public class JavelinThrowEvent : AthleticEvent {
  public JavelinThrower thrower;
  public Javelin javelin;
  public JavelinChicken chicken;
  public JavelinThrowerFieldManager field;
  public JavelinEnvironmentManager environment;
  public ObjectRecyclerManagement objectsRecyclerManager;
  
  public Transform rotatingPoint;
  int nPix;
  public static new JavelinThrowEvent manager { get { return AthleticEvent.manager as JavelinThrowEvent; } }
  /// <summary>
  /// Speed factor of the athletes' clips, also the throw's score bonus.
  /// </summary>
  public static float speedAthleticClip = 1;

  internal override void InitEvent(bool startChrono) {
    base.InitEvent(startChrono);
    
    // clear variables
    for (int i=0; i<7; i++) {
      VARIABLES.currTotalScore[i] = 0;
    }    

    rotatingPoint.transform.rotation = Quaternion.identity;

    // init event        
    objectsRecyclerManager.Init();
    thrower.InstantiateGFX();     
    thrower.Init();
    chicken.InstantiateGFX();
    chicken.Init();
    javelin.InstantiateGFX();
    field.Init();  
    thrower.cameraFollowsTarget.Init();
    environment.Init();
    
    // The gauge's fill ratio starts at throwerStartVelocity / throwerRunVelocity. For example, 2/8
    // gives a quarter-filled gauge.
    ComputeGaugeLayout(JavelinVariables.manager.GetMediaName("Screen", "Screen_HUD"),
                       "GFX_Top_Gauge_Throw", false, false,
                       4,
                       JavelinVariables.manager.throwerStartVelocity/JavelinVariables.manager.throwerRunVelocity,
                       1,
                       new Color(0.06f, 0.65f, 0.03f, 1.0f),
                       new Color(0.11f, 0.41f, 0.08f, 1.0f),
                       false);                         
  }
  
  public override void MediaManagerIsReady() {
    base.MediaManagerIsReady();
    
    // The event is only set up once the media are loaded, because every prefab lookup depends on
    // them.
    InitEvent(false);
  }
  
  public override void Update() {
    base.Update();  
   
    
    // Taps per second: each finger down or Space counts one, and the count fades over a second.
    int nTaps = Input.GetKeyDown(KeyCode.Space) ? 1 : 0;
    foreach (Touch touch in Input.touches) {
      if (touch.phase == TouchPhase.Began) nTaps++;
    }
    currentTapFrequency = currentTapFrequency * (1 - Time.deltaTime) + nTaps;
  }
  
  // called by the keyframe actions or can be called also by GUI when events fast-forwarded
  internal override void ActionIsOver() {
    if (step == STEP.end) {
      return;     
    }    
    // The distance is measured on the ground from where the javelin left the hand; 0 if it never did.
    Vector3 landing = javelin.transform.position - javelin.throwPosition;
    landing.y = 0;
    result.performance = thrower.javelinHasBeenThrown ? landing.magnitude : 0;
    base.ActionIsOver();
    step = STEP.end;
  }  
  
  // instantiate booster (to calculate its score and display it in the GUI)
  internal override void InstantiateBooster() {
    if (typeCurrentBooster == TYPE_CURRENT_BOOSTER.booster_1) {
      contextEventGO = (GameObject)Instantiate(MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Booster1")));      
    } else 
    if (typeCurrentBooster == TYPE_CURRENT_BOOSTER.booster_2) {
      contextEventGO = (GameObject)Instantiate(MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Booster2")));
    }   
    
    contextEventGO.transform.parent = javelin.transform;
    contextEventGO.transform.localPosition = new Vector3(0, -0.0f, -0.5f);    
    contextEventGO.transform.localScale = Vector3.one*JavelinVariables.manager.boosterScale; 
  }
  
}
