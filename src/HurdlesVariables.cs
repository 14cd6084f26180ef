/*
 * Holds the tunable numbers of the hurdles event as inspector fields and publishes the last
 * awakened instance through the static manager field, set in Awake. The one derived value,
 * listHurdlesDistance, builds a fresh array from nHurdles, offsetXPosHurdles and
 * spaceBetweenHurdles on every read, so a change to any of those fields shows up on the next read.
 */
using UnityEngine;

public class HurdlesVariables : EventVariables {
  public static HurdlesVariables manager = null;
  public string VARIABLES;
  
  public float booster1Coef1;
  public float booster1Coef2;
  public float booster2Coef1;
  public float booster2Coef2;
  
  
  public float minTapFrequencyToAccelerate;
  public float maxTapFrequencyToAccelerate;
  public float runnerMaxSpeed;
  public float runnerRelStartSpeed;
  public float runnerRelSpeedDeccRate;
  public float runnerRelSpeedJumpDeccRate;
  public float runnerRelSpeedIncRate;
  public float runnerMinRelSpeedForJump;
  
  public float minFingerVerticalSpeedToJump;
  public float minFingerVerticalDistanceToJump;
  public float timeFingerVertMoveGetsDetected;
  
  public float jumpMinHeight;
  public float jumpMaxHeight; 
  public float jumpDuration;
  public float runnerSpeedBreakCoefWhenHitHurdle;

  /// <summary>
  /// Stored as a float but truncated to an int when it sizes listHurdlesDistance, so 4.7 gives four
  /// hurdles.
  /// </summary>
  public float nHurdles;
  public float hurdleWidth;
  public float hurdleHeight;
  public float offsetXPosHurdles;
  public float spaceBetweenHurdles;
  
  public float spaceBetweenLastHurdleAndArrival;

  /// <summary>
  /// Distance of each hurdle from the start: the first at offsetXPosHurdles, then one every
  /// spaceBetweenHurdles.
  /// </summary>
  public float[] listHurdlesDistance {
    get {
      float[] distances = new float[(int)nHurdles];
      for (int i = 0; i < distances.Length; i++) {
        // Example: offset 10 and spacing 8 give distances 10, 18 and 26 for three hurdles.
        distances[i] = offsetXPosHurdles + i * spaceBetweenHurdles;
      }
      return distances;
    }
  }

  void Awake () {
    manager = this;
  }  
  
  public void Init() {
  }
    
}
