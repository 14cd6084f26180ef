/*
 * Plays the session result screen from resultSession. Start picks the success or failure icon
 * list, multiplies the camera's orthographic size by logoSizeCoef, shrinks every icon of both
 * lists to 0.01 while keeping its scale as the grow target, and starts the animation. The
 * coroutine first leaves only the title's parent active. It then reveals the other icons one by
 * one with their medal, sound and fade rules, pausing between groups. Last, it shrinks and
 * relaunches every icon of the list at once. The replay button goes back to GameManager, which
 * destroys this screen and starts a new session of the same mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventSessionScreen : MonoBehaviour {
	public List<GUIAnimationEvent> listGUIAnimsSuccess;
	public List<GUIAnimationEvent> listGUIAnimsFail;
	
	[HideInInspector] public AthleticEventsSetup.ResultSession resultSession;
	public GameObject[] medalsGO;
	public Transform logoPosTransf;

	public float logoSizeCoef;
	public float durationSwing;
	public float durationPauseBetweenSwings;
	public float durationPauseEnd;
	public float coefScaleSwing;
	
	private float kPI = 3.141593f;
	
	private Camera cameraGUI;
	public GameObject teamToonVictory;
	public GameObject teamToonDefeat;
	
	/// <summary>
	/// Same setup as on the event result screen: the authored scale becomes targetLocalScale and
	/// the icon drops to 0.01. Run it once per list, because a second call would store 0.01 as the
	/// target.
	/// </summary>
	private void InitTargetScale(ref List<GUIAnimationEvent> listGUIAnims) {
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				Vector3 localScale = transf.localScale;
				transf.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				transf.GetComponent<FacebookExternalIcon>().targetLocalScale = localScale;
			}
		}
	}
	
	private void HomeButtonHasBeenHit() {
	}

	/// <summary>
	/// GameManager destroys the session screen, then either replays the single event at its level
	/// or draws a new challenge.
	/// </summary>
	private void ReplayButtonHasBeenHit() {
		GameManager.manager.ReplayButtonHasBeenHitFromSessionResultScreen();
	}

	void InstantiateCotillons () {
	}
	
	// Use this for initialization
	void Start () {
		
		
		// init screen dependent on success or failure
		List<GUIAnimationEvent> listGUIAnims;
		if (resultSession.success) {
			listGUIAnims = listGUIAnimsSuccess;
		}
		else {
			listGUIAnims = listGUIAnimsFail;
		}
		
		// The size is multiplied, not set, so the result depends on the prefab's value: 5 with
		// logoSizeCoef 1.2 gives 6.
		GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize * logoSizeCoef;
		
		// scale all gfx from 0.01 to their original scale
		InitTargetScale(ref listGUIAnimsSuccess);
		InitTargetScale(ref listGUIAnimsFail);
		// launch gfx animation sequence
		StartCoroutine(AnimateScreenCoroutine(listGUIAnims));
	}

	private IEnumerator AnimateScreenCoroutine(List<GUIAnimationEvent> listGUIAnims) {
		// Title
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				// Each parent is activated and then hidden again unless it holds the screen title,
				// so only the title shows before the reveal.
				GameObject goToAnimate = transf.parent.gameObject;
				goToAnimate.SetActive(true);
				if (transf.name == "ScreenTitle") {
				}
				else
					goToAnimate.SetActive(false);
			}
		}
		
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			// True once the screen is destroyed, which ends the reveal between waits.
			if (this == null) break;
			foreach (Transform transf in guiAnimationEvent.transforms) {
				// Medals
				GameObject goToAnimate = transf.parent.gameObject;
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				if (transf.name != "ScreenTitle") {
					// Brings back the icon that the first pass hid.
					goToAnimate.SetActive(true);
					
					if (resultSession.success) {
						// The icon named result_medal plus the medal number shows its medal alone
						// and plays its sound: medal 3 matches result_medal3, shows medalsGO[2]
						// and plays medal3. A medal outside 1 to 3 gets no sound.
						if (fbEI.msgName == "result_medal" + resultSession.medal) {
							
							// Null entries are tolerated among the medals here.
							foreach (GameObject medalGO in medalsGO) {
								if (medalGO != null)
									medalGO.SetActive(false);
							}
							
							medalsGO[resultSession.medal - 1].SetActive(true);
							
							switch (resultSession.medal) {
							case 1:
								SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.medal1);
								break;
							case 2:
								SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.medal2);
								break;
							case 3:
								SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.medal3);
								break;
							default:
								break;
							}
						}
					}
					
					// Flash GFX icon
					if (fbEI.transform.parent.name != "ScoreBox" &&
					    fbEI.name != "IconRecord" &&
					    fbEI.name != "IconLogo")
						AlphaFade.Do(fbEI.gameObject, 0.5f, 0, 1, null, false);
					
					// Disappearing GFX icon
					if (fbEI.transform.parent.name == "ScoreBox") {
						AlphaFade.Do(fbEI.gameObject, 0.5f, 1, 0, null, false);
					}
				}
				
				// For each icon whose parent is not named ScreenTitle, the Camera on the icon gets
				// its own orthographic size written back, and the value is logged before and
				// after. Such icons therefore need a Camera component.
				if (fbEI.transform.parent.name != "ScreenTitle") {
					Vector3 localScale = fbEI.GetComponent<Camera>().orthographicSize  * Vector3.one;
					Debug.Log("1 localScale = " + localScale);
					fbEI.GetComponent<Camera>().orthographicSize = localScale.x;
					localScale = fbEI.GetComponent<Camera>().orthographicSize  * Vector3.one;
					Debug.Log("2 localScale = " + localScale);
				}
				
				fbEI.LaunchAnimationAt();
				
				// Each icon waits durationSwing times its own coefficient, and each group then
				// adds durationPauseBetweenSwings. With durationSwing 0.4, coefficients 1 and 0.5
				// and a pause of 1, a group takes 0.4 + 0.2 + 1 = 1.6 s.
				yield return new WaitForSeconds(durationSwing * fbEI.durationCoefToNextSwing);
			}
			
			yield return new WaitForSeconds(durationPauseBetweenSwings);
		}
		// Final pass: every icon, title included, takes its current scale as its target, drops to
		// 0.01 and is launched at once, so all the icons grow again together.
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				Vector3 localScale = transf.localScale;
				transf.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				transf.GetComponent<FacebookExternalIcon>().targetLocalScale = localScale;
				transf.GetComponent<FacebookExternalIcon>().LaunchAnimationAt();
			}
		}
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				if (fbEI.transform.parent.name != "ScreenTitle") {
					Vector3 localScale = fbEI.GetComponent<Camera>().orthographicSize  * Vector3.one;
					Debug.Log("1 localScale = " + localScale);
					fbEI.GetComponent<Camera>().orthographicSize = localScale.x;
					localScale = fbEI.GetComponent<Camera>().orthographicSize  * Vector3.one;
					Debug.Log("2 localScale = " + localScale);
				}
			}
		}
	}

	[System.Serializable]
	public class GUIAnimationEvent {
		public List<Transform> transforms;
		public string msgName;
	}
}
