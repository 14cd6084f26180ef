/*
 * Moves the in-game camera so it trails the javelin along the throw angle. Init mirrors laneSide
 * through the field manager and resets the trailing distance, and Start records the camera's
 * starting height as a floor. From the second FixedUpdate on, once the thrower has a javelin and
 * is past its starter and run steps, the camera is placed behind the javelin, easing in and
 * swinging outward for minDurationCameraStaysOnJavelin seconds before it follows the javelin
 * directly.
 */
using UnityEngine;

public class JavelinCameraFollowsTarget : MonoBehaviour {

  public float laneSide;
  public float distanceAhead;
  public float distanceAwayFromJavelin;
  
  float minPosY;
  public float maxPosY;

  bool atLeastOnceFixedUpdate = false;
  float timeStartFollowJavelin;
  float effectiveDistanceAwayFromJavelin;

  void Awake() {
    this.tag = "TELROMEX_InGameCameraControler";
  }    
  
  public void Init() {
    JavelinThrowerFieldManager.manager.InverseLane(ref laneSide); 
    
    effectiveDistanceAwayFromJavelin = distanceAwayFromJavelin;
    
    Debug.Log("---JavelinCameraFollowsTarget.Init"); 
  }           
  
  void SwitchLane() {
  }
  
	void Start () {
    // Abs keeps the floor non-negative; SetPositionRelativeToThrower never sets the camera's
    // height below it.
    minPosY = Mathf.Abs(transform.position.y);  
	}
	
	public void SetPositionRelativeToThrower (Vector3 targetPos) {
    // The camera sits distance d behind the target: x moves by -sin(angle)·d, z by -cos(angle)·d,
    // and y rises by cos(angle)·d, clamped up to minPosY. Example: angle 0 and d 10 put it 10 back
    // along -z and 10 above the target.
    transform.position = new Vector3(
                                          targetPos.x - FastMath.Sin(JavelinThrower.manager.angleThrow*FastMath.PI/180.0f)*effectiveDistanceAwayFromJavelin, 
                                          FastMath.Max(minPosY, Mathf.Abs(targetPos.y + FastMath.Cos(JavelinThrower.manager.angleThrow*FastMath.PI/180.0f)*effectiveDistanceAwayFromJavelin)), 
                                          targetPos.z - FastMath.Cos((JavelinThrower.manager.angleThrow)*FastMath.PI/180.0f)*effectiveDistanceAwayFromJavelin
                                         );
  }
	
	void FixedUpdate () {  
    if (   atLeastOnceFixedUpdate 
        && JavelinThrower.manager.javelin 
        && JavelinThrower.manager.step != JavelinThrower.STEP.starter 
        && JavelinThrower.manager.step != JavelinThrower.STEP.run) {
        
      // timeStartFollowJavelin is stamped on the first FixedUpdate, so this ease window counts
      // from then, not from the step where following begins.
      if (Time.time - timeStartFollowJavelin > JavelinThrower.manager.minDurationCameraStaysOnJavelin) {
        SetPositionRelativeToThrower(JavelinThrower.manager.javelin.transform.position);
      } else {
        // Lerps from the camera's own position toward the javelin and uses that point as the
        // target; the fraction runs from 0 to 1 over the window.
        SetPositionRelativeToThrower(Vector3.Lerp(transform.position, JavelinThrower.manager.javelin.transform.position, (Time.time - timeStartFollowJavelin) / (JavelinThrower.manager.minDurationCameraStaysOnJavelin)));
        float progress = (Time.time - timeStartFollowJavelin) / (JavelinThrower.manager.minDurationCameraStaysOnJavelin);
        // The distance bulges by up to 5 units mid-window: progress 0.5 gives
        // distanceAwayFromJavelin + 5, and progress 0 or 1 gives the base value.
        effectiveDistanceAwayFromJavelin = distanceAwayFromJavelin + 5.0f * FastMath.Abs(Mathf.Sin(1*FastMath.PI*progress));
      }
    }
    
    // The first FixedUpdate only arms the follow and stamps the start time; positioning begins on
    // the next call.
    if (!atLeastOnceFixedUpdate) {
      atLeastOnceFixedUpdate = true;
      timeStartFollowJavelin = Time.time;
    }
	}	
}
