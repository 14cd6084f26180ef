/*
 * Shows a level popup. Start moves every medal to height 500 and starts AnimateIn, which grows the
 * background from 1% to full size over durationAnimateIn, lifts the medal for the current level
 * and starts its stars, then waits durationAnimateStay and destroys the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelNotification : MonoBehaviour {
  Camera cameraGUI;
  
  public float durationAnimateIn;
  public float durationAnimateOut;
  public float durationAnimateStay;
  public float speedRotMedal;
  public int level;
  public Transform background;
  public float backgroundTargetHeight;
  public GameObject[] medalsGO;

  IEnumerator AnimateIn() {
    float timeStart = Time.time;
    float t = 0;
    
    // bg
    Vector3 from_scale = Vector3.one * 0.01f;
    Vector3 to_scale = Vector3.one;
    // medals
    GameObject currMedalGO = medalsGO[level-1];
    // level is 1-based: level 1 uses medalsGO[0].
    currMedalGO.transform.Find("Sprite_Stars").particleEmitter.emit = false;
  
    while (t < 1) { 
      // bg
      background.localScale =  from_scale + (to_scale - from_scale) * t;      
      t = (Time.time - timeStart) / durationAnimateIn;
      yield return 1;
    }
    // The last frame inside the loop used a t below 1, so the scale is snapped to full size here.
    background.localScale =  to_scale;

    // medals center on world center + emit some particles
    currMedalGO = medalsGO[level-1];
    // The lift is one fifth of the gap between backgroundTargetHeight and the rendered height,
    // plus 0.5: a target of 10 and a height of 5 give 1.5.
    currMedalGO.transform.localPosition += new Vector3(0, (backgroundTargetHeight - background.renderer.bounds.size.y)/5 + 0.5f, 0);
    currMedalGO.transform.Find("Sprite_Stars").particleEmitter.emit = true;
    
    yield return new WaitForSeconds(durationAnimateStay);
    
    Destroy(gameObject);
  }
  
  /// <summary>
  /// Keeps each medal at least 100 high and spins it around Y by speedRotMedal degrees per second,
  /// skipping null entries.
  /// </summary>
  void RotateMedals() {
    foreach (GameObject go in medalsGO) {
      if (go == null) continue;
      if (go.transform.localPosition.y < 100) {
        go.transform.localPosition = new Vector3(go.transform.localPosition.x, 100, go.transform.localPosition.z);
      }
      go.transform.Rotate(new Vector3(0, speedRotMedal*Time.deltaTime, 0));
    }          
  }
  
  void PositionMedals(Vector3 pos) {
    foreach (GameObject go in medalsGO) {
      if (go == null) continue;
      go.transform.localPosition = pos;
    }          
  } 

	void Start () {
    // bg animate in
    StartCoroutine(AnimateIn());
    
    // medals
    PositionMedals(new Vector3(0, 500, 0));
	}
	
}
