/*
 * Inspector tuning values for the javelin event, with the last awakened instance exposed through
 * the static manager for the thrower, javelin and event code.
 */
using UnityEngine;

public class JavelinVariables : EventVariables {
  public static JavelinVariables manager = null;
  public string VARIABLES;
  
  public float booster1Coef1;
  public float booster1Coef2;
  public float booster2Coef1;
  public float booster2Coef2;
  
  
  /// <summary>
  /// The run speed ranges from throwerStartVelocity at zero taps toward throwerRunVelocity, and the
  /// event's gauge uses their ratio.
  /// </summary>
  public float throwerStartVelocity;
  public float throwerRunVelocity;
  
  
  public float minFingerSpeedTothrow;
  public float minFingerDistTothrow;
  public float coefFingerSpeedToJavelinSpeed;
  public float coefFingerDistToJavelinSpeed;
  
  /// <summary>
  /// Degrees; the keys and the gauge keep angleThrow between these two.
  /// </summary>
  public float minJavelinAngle;
  public float maxJavelinAngle;
  
  
  public float minJavelinSpeed;
  public float maxJavelinSpeed;
  
  /// <summary>
  /// Below this tap rate the run does not accelerate.
  /// </summary>
  public float minTapFrequencyToAccelerate;
  
  /// <summary>
  /// The gauge velocity range mapped onto minJavelinAngle..maxJavelinAngle.
  /// </summary>
  public float jumpMin_pxPerSec;
  public float jumpMax_pxPerSec;
  
  public float boosterScale;
  
  public float chickenSpeedRun;
  public float chickenSpeedEnd;
  
  void Awake () {
    manager = this;
  }  
}
