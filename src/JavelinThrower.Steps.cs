using UnityEngine;

public partial class JavelinThrower {
  // distance run since the run began
  float distanceRun;
  
  /// <summary>
  /// The step changes that wait on the player or on a clip: the first touch (the finger followed from
  /// then on) or Space starts, the end of the start clip begins the run, distToRun run begins the
  /// throw, and lifting the followed finger while aiming releases the javelin.
  /// </summary>
  void LateUpdate() {
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }
    
    if (step == STEP.starter) {
      if (Input.touchCount > 0 || Input.GetKeyDown(KeyCode.Space)) {
        StepAdvance();
        if (Input.touchCount > 0) {
          fingerID = Input.GetTouch(0).fingerId;
          timeFingerStart = Time.time;
        }
      }
    } else
    if (step == STEP.animStart) {
      if (!animationThrower.transform.parent.GetComponent<Animation>().isPlaying) {
        StepAdvance();
      }
    } else
    if (step == STEP.run) {
      // the run clip's speed times its reference velocity is the thrower's speed
      distanceRun += animationThrower.transform.parent.parent.GetComponent<Animation>()[clipAnimRun].speed * (refVelocityAnimRun/100.0f) * Time.deltaTime;
      if (distanceRun >= distToRun) {
        StepAdvance();
      }
    } else
    if (step == STEP.animThrown) {
      Finger f = TouchesManager.manager.FingerWithID(fingerID);
      if (f != null && f.phase == FingerPhase.Ended) {
        StepAdvance();
      }
    }
  }
  
  /// <summary>
  /// Goes to the next step of the throw (failed is left aside) and starts what it plays.
  /// </summary>
  void StepAdvance() {
    switch (step) {
      case STEP.starter:
        animationThrower.transform.parent.GetComponent<Animation>().Play(clipAnimStart);
        fingerID = -1;
        boosterCoef1SetupOK = false;
        step = STEP.animStart;
        break;
      case STEP.animStart:
        animationThrower.transform.parent.parent.GetComponent<Animation>().Play(clipAnimRun);
        distanceRun = 0;
        step = STEP.run;
        break;
      case STEP.run:
        animationThrower.transform.parent.GetComponent<Animation>().Play(clipAnimThrow);
        step = STEP.animThrow;
        break;
      case STEP.animThrow:
        angleThrow = JavelinVariables.manager.minJavelinAngle;
        step = STEP.animThrown;
        break;
      case STEP.animThrown:
        // release: the javelin leaves at javelinSpeed, angleThrow above the thrower's forward
        float angle = angleThrow * Mathf.PI / 180.0f;
        javelin.velocity = (transform.forward * Mathf.Cos(angle) + transform.up * Mathf.Sin(angle)) * javelinSpeed;
        javelin.throwPosition = javelin.transform.position;
        javelin.trailRenderer.enabled = true;
        javelinHasBeenThrown = true;
        animationThrower.transform.parent.GetComponent<Animation>().Play(clipAnimReaction);
        step = STEP.animReaction;
        break;
    }
  }
  
  /// <summary>
  /// The followed finger was lost before the release: the throw has failed, and the attempt ends.
  /// </summary>
  void StepEnd() {
    step = STEP.failed;
    AthleticEvent.manager.StepEnd();
  }
}
