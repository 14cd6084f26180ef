/*
 * Drives the javelin thrower through its STEP values each frame, first copying rotatingPoint's
 * rotation onto this object. In run, the event's tap rate, scaled by a coefficient read once from
 * the last booster score, sets the run clip speed and javelinSpeed and feeds a score slot; in
 * animStart the start clip speed is fixed and the tracked finger's release ends the step; in
 * animThrow, once the throw clip stops, the throw is scored and the javelin is placed at the hand
 * and given its booster. In animThrown the angle comes from keys or the gauge marker until Down or
 * Space advances. InstantiateGFX must run before Init, which needs animationThrower.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public partial class JavelinThrower : MonoBehaviour {
  // coef throwerRunStartVelocity
  float boosterCoef1;
  /// <summary>
  /// Set after the first run frame, so the booster lookup and its tutorial instruction happen once
  /// per component.
  /// </summary>
  bool boosterCoef1SetupOK = false;
  float boosterCoef2;
  bool boosterCoef2SetupOK = false;
  
  /// <summary>
  /// Throw sequence: starter, animStart, run, then animThrow, animThrown and animReaction once the
  /// javelin flies; failed is a separate step.
  /// </summary>
  public enum STEP {
    starter,
    animStart,
    run,
    failed,
    animThrow,
    animThrown,
    animReaction,
  };  
  
  public static JavelinThrower manager = null;
  
  /// <summary>
  /// Read by Javelin, which flies only in animReaction, and by the camera, which follows only
  /// outside starter and run.
  /// </summary>
  public STEP step = STEP.starter;  
  
  Quaternion startRotation;
  
  public JavelinCameraFollowsTarget cameraFollowsTarget;
  public Javelin javelin;
  /// <summary>
  /// Cleared and recomputed on every animThrown frame from the javelin's height against the hand
  /// bone; JavelinThrowEvent scores 0 when it is false.
  /// </summary>
  [HideInInspector]
  public bool javelinHasBeenThrown = false;
   
  public Animation animationThrower;
  public string clipAnimIdle;
  
  public string clipAnimStart;
  /// <summary>
  /// Start clip speed saved by Init.
  /// </summary>
  float clipAnimStartInitSpeed;
  /// <summary>
  /// Clip speed is velocity divided by ref/100: a ref of 100 makes the clip speed equal the
  /// velocity, and 200 halves it.
  /// </summary>
  public float refVelocityAnimStart;
  
  public string clipAnimRun;
  public float refVelocityAnimRun;
  
  public string clipAnimThrow;  
  public string clipAnimReaction;
    
  public string javelinParentName;
  
  // dist from the beginning of the field to the position where the animation starts
  public float distToRunStart;
  
  public float distToRun;
  
  /// <summary>
  /// Degrees; set by keys or the gauge in animThrown, applied as the javelin's X Euler angle and
  /// used by the camera for its sin and cos offset.
  /// </summary>
  [HideInInspector]
  public float angleThrow;
  
  // detect finger vertical move
  bool fingerVertMove = false;
  float timeFingerStart;
  float timeFingerEnd;
  /// <summary>
  /// The animStart and animThrown branches treat -1 as no tracked finger.
  /// </summary>
  int fingerID;
  float distanceFinger;
  
  Camera cameraGUI;
  /// <summary>
  /// Five times the gauge's Purple marker local height; only its absolute value picks the angle.
  /// </summary>
  float velocity;
  float timeJavelinWasThrown;
  /// <summary>
  /// Also read by JavelinCameraFollowsTarget as the length of its ease-in.
  /// </summary>
  public float minDurationCameraStaysOnJavelin;
  float javelinSpeed;
  
  
  void Awake () {
    // The event's thrower field is set here too, so JavelinThrowEvent.manager must already exist
    // when this Awake runs.
    manager = this;
    JavelinThrowEvent.manager.thrower = this;
  }
  
  public void Init() {

     // clip_run speed will be controlled to match the velocity of the thrower
    AnimationState animatorState = animationThrower.transform.parent.parent.GetComponent<Animation>()[clipAnimRun];
    // After InstantiateGFX the figure's parent is this object, so the start clip sits on this
    // object's Animation and the run clip on this object's parent. Example: start velocity 2 and
    // refVelocityAnimRun 200 give speed 2 / 2 = 1.
    animatorState.speed = JavelinVariables.manager.throwerStartVelocity / (refVelocityAnimRun/100.0f);     

    // clip_start speed will be controlled to match the velocity of the thrower 
    animatorState = animationThrower.transform.parent.GetComponent<Animation>()[clipAnimStart];    
    animatorState.speed = JavelinVariables.manager.throwerStartVelocity / (refVelocityAnimStart/100.0f);
    // Reads back the speed just set so animStart can restore it.
    clipAnimStartInitSpeed = animationThrower.transform.parent.GetComponent<Animation>()[clipAnimStart].speed;
    
    
    
    startRotation = transform.rotation;
            
  }
  
  void ActionIsOver() {
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }   
  }
  
  void Update () {    
    // Once the event has ended nothing below runs, so rotation, clip speeds and the throw angle
    // stop changing.
    if (AthleticEvent.manager.step == AthleticEvent.STEP.end) {
       return;     
    }   
  
    
    
    // apply potential orientation applied on the game object which contains the thrower
    transform.rotation = JavelinThrowEvent.manager.rotatingPoint.rotation;
    
    
            
    // run (calculate run speed according to the number of steps people could be doing per second in reallity)
    if (step == STEP.run) {
    
      // tutorial
      if (AthleticEvent.manager.InstructionIsOn("GFX_InstructionTextBox_Run")) {
        // Slot 6-1 of the running score grows during the run; once it is positive, the run
        // instruction gives way to the release-finger one.
        if (VARIABLES.currTotalScore[6-1] > 0) {
          AthleticEvent.manager.HideInstruction();          
          AthleticEvent.manager.DisplayInstruction("GFX_InstructionTextBox_ReleaseFinger", 
                                                   5, 
                                                   0.33f, 
                                                   ScaleAnimation.apparitionDurationDefault, 
                                                   ScaleAnimation.stayDurationDefault, 
                                                   ScaleAnimation.disparitionDurationDefault,
                                                   Instruction.WHERE.middle);          
        }
      } else
      if (AthleticEvent.manager.InstructionIsOn("GFX_InstructionTextBox_ReleaseFinger")) {
        // Hidden while a finger is tracked.
        if (fingerID != -1) {
          AthleticEvent.manager.HideInstruction();          
        }
      }
      
        
      // compute animRun velocity
      if ((( AthleticEvent.MAX_TAP_FREQUENCY_TO_ACCELERATE - JavelinVariables.manager.minTapFrequencyToAccelerate ) / 8.0f ) != 0) {
        // recup coef1 from booster
        if (!boosterCoef1SetupOK) {
          // Booster indices 1 to 8 pick a score and the coefficient is (score-1)/4, so score 3
          // gives 0.5 and score 1 gives 0. Outside that range boosterCoef1 keeps its current
          // value, 0 at first.
          if (VARIABLES.lastBooster > 0 && VARIABLES.lastBooster <= 8) {
            boosterCoef1 = (VARIABLES.boosterScores[VARIABLES.lastBooster-1]-1) / 2.0f * 0.5f;
          }
          // The booster instruction appears only in the tutorial and only when the booster speeds
          // up the run.
          if (boosterCoef1 > 0 && AthleticEvent.manager.isPlayingTutorial) {
            AthleticEvent.manager.DisplayInstruction("GFX_InstructionTextBox_JavelinRunWithBooster1", 
                                                     4, 
                                                     0.33f, 
                                                     ScaleAnimation.apparitionDurationDefault, 
                                                     ScaleAnimation.stayDurationDefault, 
                                                     ScaleAnimation.disparitionDurationDefault,
                                                     Instruction.WHERE.middle);
          }
          boosterCoef1SetupOK = true;
        }        
        
        // thrower speed
        // reinitialized only on start steps
        float refVelocity = AthleticEvent.manager.currentTapFrequency;
        
        // The tutorial pins refVelocity at 0, so the thrower runs at throwerStartVelocity and this
        // frame adds nothing to the score slot.
        if (AthleticEvent.manager.isPlayingTutorial) {
          refVelocity = 0;
        } else {
          // Tap rate maps onto 0..2: at or below the minimum it is 0, at or above the event
          // maximum 2, and linear between. Example: minimum 2, maximum 10 and rate 6 give
          // (6-2)/((10-2)/2) = 1.
          if (AthleticEvent.manager.currentTapFrequency <= JavelinVariables.manager.minTapFrequencyToAccelerate) {
            refVelocity = 0;
          } else         
          if (AthleticEvent.manager.currentTapFrequency >= AthleticEvent.MAX_TAP_FREQUENCY_TO_ACCELERATE) {
            refVelocity = 2;         
          } else {
            refVelocity = ( AthleticEvent.manager.currentTapFrequency - JavelinVariables.manager.minTapFrequencyToAccelerate)/
              ((AthleticEvent.MAX_TAP_FREQUENCY_TO_ACCELERATE-JavelinVariables.manager.minTapFrequencyToAccelerate)/2.0f);            
          }              
        }
        // Added on every frame: 60 frames at refVelocity 1 add 600.
        VARIABLES.currTotalScore[6-1] += 10.0f * refVelocity;
          
        // Velocity goes from the start toward the run velocity by the factor
        // (1+boosterCoef1)·refVelocity, which can exceed 1, and javelinSpeed uses the same factor
        // between its min and max. Example: start 2, run 6, coefficient 0.5 and refVelocity 2 give
        // (6-2)·3+2 = 14.
        animationThrower.transform.parent.parent.GetComponent<Animation>()[clipAnimRun].speed = (JavelinVariables.manager.throwerRunVelocity - JavelinVariables.manager.throwerStartVelocity) * 
                                                                                                ((1+boosterCoef1) * refVelocity) +
                                                                                                JavelinVariables.manager.throwerStartVelocity;
        // Dividing by refVelocityAnimRun/100 turns that velocity into a clip speed, as Init does.
        animationThrower.transform.parent.parent.GetComponent<Animation>()[clipAnimRun].speed /= (refVelocityAnimRun/100.0f);
        // javelin speed                                                                                         
        javelinSpeed = (JavelinVariables.manager.maxJavelinSpeed - JavelinVariables.manager.minJavelinSpeed) * 
                                                                                                ((1+boosterCoef1) * refVelocity) +
                                                                                                JavelinVariables.manager.minJavelinSpeed;
        
      }                                                                      
    } else 
    // start (no need to compute things again!)
    if (step == STEP.animStart) {
      animationThrower.transform.parent.GetComponent<Animation>()[clipAnimStart].speed = clipAnimStartInitSpeed;
      // The clip ends up at 1.5 times its Init speed, times speedAthleticClip: with
      // speedAthleticClip 2 it runs at 3 times its Init speed.
      animationThrower.transform.parent.GetComponent<Animation>()[clipAnimStart].speed = 3.0f / 2.0f *
                                                                                          JavelinVariables.manager.throwerStartVelocity / (refVelocityAnimStart/100.0f) *
                                                                                          JavelinThrowEvent.speedAthleticClip;      
      // Holding the tap rate at 0 here means the run step starts counting taps from zero.
      AthleticEvent.manager.currentTapFrequency = 0;
      
      // Detect fingerUp
      if (fingerID != -1) {
        // The tracked finger has lifted once TouchesManager no longer returns it; the event's
        // StepEnd then moves the steps on.
        if (TouchesManager.manager.FingerWithID(fingerID) == null) {
          Debug.Log("FingerUPPPPPPPPPPPPPPPPPPPPPP");          
          AthleticEvent.manager.StepEnd();
        }
      } else {
        Debug.Log("start detect finger up");
        // Uses the legacy iPhoneInput touches to pick the first finger that began this frame and
        // stamp its start time.
        for (int i = 0; i < iPhoneInput.touchCount; ++i) {
          iPhoneTouch touch = iPhoneInput.touches[i];
          if(touch.phase == iPhoneTouchPhase.Began) {
            Debug.Log(" start count = " + i + " ; fingerID = " + fingerID);
            if (fingerID == -1) {
              // Stores the touch's finger id as the tracked finger.
              fingerID = touch.fingerId;
              timeFingerStart = Time.time;
              break;
            }
          }
        } 
      }
    }
    
    
    // throw
    if (step == STEP.animThrow) {
      // Waits until this object's Animation is playing no clip at all.
      if (!animationThrower.transform.parent.GetComponent<Animation>().isPlaying) {
        // Adds 100·speedAthleticClip, floored: a value of 1.5 adds 150.
        VARIABLES.currTotalScore[6-1] += FastMath.Floor(100 * JavelinThrowEvent.speedAthleticClip);
        
        
        AthleticEvent.manager.SetupScoreToDisplayGauge(VARIABLES.currTotalScore[6-1]);
        // Places the javelin at the hand bone named javelinParentName before the step changes.
        javelin.transform.position = animationThrower.transform.parent.GetComponent<Animation>().transform.FindInChildren(javelinParentName).position;
        // Attaches the prefab for the current booster type under the javelin, if there is one.
        javelin.InstantiateBooster();
         
        javelin.transform.forward = transform.forward;
        javelin.transform.up = transform.up;
        
        StepAdvance();
      }
    } else     
    // thrown
    if (step == STEP.animThrown) {
      // start to move animation once javelin was thrown
      javelinHasBeenThrown = false;  
      // The flag is cleared just above on every frame, so it is true only while the javelin sits
      // above the hand bone on this frame.
      if (javelin != null ) {
        if (javelin.transform.position.y > animationThrower.transform.parent.GetComponent<Animation>().transform.FindInChildren(javelinParentName).position.y) {
          javelinHasBeenThrown = true;
        }
      } 
                                 
      // read user interactions and adapt angleThrow
      if (Input.GetKey(KeyCode.LeftArrow)) {
        // Left or A raise the angle one degree per frame up to maxJavelinAngle, and Right or D
        // lower it down to minJavelinAngle. Only the first held key in that order acts, and on
        // frames with no key held the gauge branch below overwrites the angle.
        if (angleThrow < JavelinVariables.manager.maxJavelinAngle) {
          angleThrow ++;
        }
      } else    
      if (Input.GetKey(KeyCode.A)) {
        if (angleThrow < JavelinVariables.manager.maxJavelinAngle) {
          angleThrow ++;
        }        
      } else      
      if (Input.GetKey(KeyCode.RightArrow)) {
        if (angleThrow > JavelinVariables.manager.minJavelinAngle) {          
          angleThrow --;
        }
      } else              
      if (Input.GetKey(KeyCode.D)) {
        if (angleThrow > JavelinVariables.manager.minJavelinAngle) {          
          angleThrow --;
        }        
      } else
      
      // detect throw after correction
      if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.Space)) {
        // Down or Space advances with this frame's angle.
        StepAdvance();
      } else 
      {
        // detect horizontal throw
        if (fingerID != -1) {
          // detect finger pressed
          Finger f = TouchesManager.manager.FingerWithID(fingerID);
          if (f == null) {  // did not detect release of the finger...
            // Ends the event step and returns before the angle is touched.
            StepEnd();
            return;
          }
          // A fresh press restarts the timing and drops javelinSpeed to its minimum; a release
          // only stamps timeFingerEnd.
          if (f.phase == FingerPhase.Began) {
            timeFingerStart = Time.time;
            javelinSpeed = JavelinVariables.manager.minJavelinSpeed;
          } else 
          if (f.phase == FingerPhase.Ended) {
            timeFingerEnd = Time.time;
          }
          

          float layoutScale = 1;   
          
          // don't trust the first pos (the javelin would speed up because of velocity^^)
          if (Time.time - timeFingerStart > 0.025f) {
            // The share of time the finger stayed still since its press, capped at 1, places
            // javelinSpeed between min and max: 0.3 s still over 0.6 s gives the halfway point.
            distanceFinger = (f.stationaryTime)/(Time.time-timeFingerStart);
            if (distanceFinger > 1) {
              distanceFinger = 1;
            }
            javelinSpeed = JavelinVariables.manager.minJavelinSpeed +
                                (JavelinVariables.manager.maxJavelinSpeed - JavelinVariables.manager.minJavelinSpeed) *
                                distanceFinger;
            // With layoutScale 1 this leaves javelinSpeed as computed above.
            javelinSpeed = JavelinVariables.manager.minJavelinSpeed + (javelinSpeed-JavelinVariables.manager.minJavelinSpeed) * layoutScale;
          }
      
        }
        
        
        // The angle comes from the gauge's Purple marker, not from the finger timing above.
        velocity = 5*AthleticEvent.manager.gaugeLayout.gaugeGO.transform.FindInChildren("Purple").transform.localPosition.y;
        // An absolute velocity at or below jumpMin gives minJavelinAngle, at or above jumpMax
        // gives maxJavelinAngle, and linear between. Example: angles 20 and 50, limits 100 and 300
        // and |velocity| 200 give 20 - (20-50)·100/200 = 35.
        if ( Mathf.Abs(velocity) > Mathf.Abs(JavelinVariables.manager.jumpMin_pxPerSec) ) {
          if (Mathf.Abs(velocity) < Mathf.Abs(JavelinVariables.manager.jumpMax_pxPerSec)) {
            angleThrow = JavelinVariables.manager.minJavelinAngle - (JavelinVariables.manager.minJavelinAngle-JavelinVariables.manager.maxJavelinAngle) *
                          ( Mathf.Abs(velocity)-JavelinVariables.manager.jumpMin_pxPerSec ) / ( JavelinVariables.manager.jumpMax_pxPerSec-JavelinVariables.manager.jumpMin_pxPerSec);
          } else {
            angleThrow = JavelinVariables.manager.maxJavelinAngle;
          }
        } else {
          angleThrow = JavelinVariables.manager.minJavelinAngle;
        }
        
        
        
        // set proper angle for the throw        
        javelin.transform.rotation = transform.rotation;        
        // Copies the thrower's rotation, then replaces only the pitch with angleThrow.
        javelin.transform.eulerAngles = new Vector3(angleThrow, javelin.transform.eulerAngles.y, javelin.transform.eulerAngles.z);
      }
    }
    
  }
  
  public void InstantiateGFX() {
    
    GameObject throwerCloneGO = (GameObject)Instantiate(MediaManager.manager.GetMedia(JavelinVariables.manager.GetMediaName("Prefab", "Thrower")));
    GameObject throwerGO = throwerCloneGO.FindInChildren("Thrower");
    // the thrower is child of anonther GO to be able to determine an arbitrary automatic rotation axis
    throwerGO.transform.parent = transform;
    // The figure is offset 0.75 along this object's local X and then turned to world yaw -270.
    throwerGO.transform.localPosition = new Vector3(0.75f, 0, 0);
    throwerGO.transform.eulerAngles = new Vector3(throwerGO.transform.eulerAngles.x, -270, throwerGO.transform.eulerAngles.z);
    
    animationThrower = throwerGO.GetComponent<Animation>();
    // Holds the clip named All still on the figure's own Animation; the clips that Init and Update
    // drive live on this object and its parent.
    animationThrower["All"].speed = 0;
  }  
  
  /// <summary>
  /// Waits one second before showing the javelin instruction in the middle of the screen.
  /// </summary>
  IEnumerator DisplayInstructionLate() {
    yield return new WaitForSeconds(1.0f);
    AthleticEvent.manager.DisplayInstruction("GFX_InstructionTextBox_Javelin", 
                                             5, 
                                             0.33f, 
                                             ScaleAnimation.apparitionDurationDefault, 
                                             ScaleAnimation.stayDurationDefault, 
                                             ScaleAnimation.disparitionDurationDefault,
                                             Instruction.WHERE.middle);
  }
}
