/*
 * Plays the result screen of one event. Start picks the success or failure list of animated icons
 * from result.success, hides the medals, the new-record message and the level icon, and shrinks
 * every icon in both lists to 0.01 while keeping its authored scale as its target.
 * AnimateScreenCoroutine then shows the title with a sound and reveals the other icons one after
 * another. Only the earned medal appears, and the new-record message appears only for a beaten
 * record. Last, it tallies the record, objective and bonus points from the success list. Touches
 * in Update first stop the sequence and then hand the result back to GameManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventResultsScreen : MonoBehaviour {
	public List<GUIAnimationEvent> listGUIAnimsSuccess;
	public List<GUIAnimationEvent> listGUIAnimsFail;
	
	[HideInInspector] public AthleticEventsSetup.EventSetup eventSetup;
	[HideInInspector] public AthleticEventsSetup.Result result;
	[HideInInspector] public int startTotalPts;
	[HideInInspector] public int startGlobalPts;
	public GameObject coin;
	public GameObject iconLevelGO;
	
	public GameObject newMsgGO;
	public GameObject[] medalsGO;
	public Transform logoPosTransf;

	public float durationSwing;
	public float durationPauseBetweenSwings;
	public float durationPauseEnd;
	public float coefScaleSwing;
	public float logoSizeCoef;
	
	private float kPI = 3.141593f;
	private int level;
	private bool screenHasBeenSkipped;

	/// <summary>
	/// Saves each icon's scale in its FacebookExternalIcon.targetLocalScale and drops the icon to
	/// 0.01, so that LaunchAnimationAt can grow it back. Every transform must carry that component.
	/// Call it once per list, because a second call would store 0.01 as the target.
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

	// Use this for initialization
	void Start () {
		// Cleared so that the first touch in Update only stops the animation.
		screenHasBeenSkipped = false;
		// init screen dependent on success or failure
		if (eventSetup != null)
			level = eventSetup.level;
		
		// Only the chosen list is animated, but both lists are shrunk below.
		List<GUIAnimationEvent> listGUIAnims;
		if (result.success) {
			listGUIAnims = listGUIAnimsSuccess;
		}
		else {
			listGUIAnims = listGUIAnimsFail;
		}
		
		if (!result.success) {
			if (iconLevelGO != null)
				GameObject.Destroy(iconLevelGO);
		}

		// Every medal starts hidden, and the coroutine shows the single one that matches
		// result.medal.
		foreach (GameObject medalGO in medalsGO)
			medalGO.SetActive(false);

		newMsgGO.SetActive(false);

		iconLevelGO.SetActive(false);

		// scale all gfx from 0.01 to their original scale
		InitTargetScale(ref listGUIAnimsSuccess);
		InitTargetScale(ref listGUIAnimsFail);
		// launch gfx animation sequence
		StartCoroutine(AnimateScreenCoroutine(listGUIAnims));
	}

	/// <summary>
	/// Makes two passes over the same list. The first pass activates each icon's parent up to the
	/// first ScreenTitle of each group, then plays winLevel, launches the title and waits
	/// durationSwing. The second pass animates the icons in order and waits after each for
	/// durationSwing times that icon's durationCoefToNextSwing.
	/// </summary>
	private IEnumerator AnimateScreenCoroutine(List<GUIAnimationEvent> listGUIAnims) {
		List<GameObject> listGoCoins = new List<GameObject>();
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				transf.parent.gameObject.SetActive(true);
				if (transf.name == "ScreenTitle") {
					SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.winLevel);
					transf.GetComponent<FacebookExternalIcon>().LaunchAnimationAt();
					yield return new WaitForSeconds(durationSwing);
					break;
				}
			}
		}
		
		// Unity's overloaded == makes this true once the screen has been destroyed, which ends the
		// sequence between waits.
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnims) {
			if (this == null) break;
			foreach (Transform transf in guiAnimationEvent.transforms) {
				GameObject goToAnimate = transf.parent.gameObject;
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				// The title skips the medal and fade rules below, but it is still launched again
				// and waited on.
				if (transf.name != "ScreenTitle") {
					// if medal
					if (result.success) {
						// The icon's msgName is compared with result_medal plus the medal number,
						// so medal 2 matches result_medal2 and shows medalsGO[1] alone. The medal
						// must be 1 or more to index the array.
						if (fbEI.msgName == "result_medal" + result.medal) {
							foreach (GameObject medalGO in medalsGO)
								medalGO.SetActive(false);
							
							medalsGO[result.medal - 1].SetActive(true);
						}
					}
					// Unless the record was beaten, the new-record message is hidden and skipped
					// with no wait.
					if (fbEI.msgName == "result_new") {
						if (!result.recordBeaten) {
							goToAnimate.SetActive(false);
							continue;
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
				
				fbEI.LaunchAnimationAt();

				// The wait is set per icon: with durationSwing 0.4 and a coefficient of 0.5, the
				// next icon starts 0.2 s later.
				yield return new WaitForSeconds(durationSwing * fbEI.durationCoefToNextSwing);
			}
		}
		
		// Without a GUI manager the point tally does not run.
		if (vp_GUIManager.instance == null)
			yield break;
		// Time is frozen unless ShowFBScreen is set. The three counts run in this same frame, and
		// the time scale goes back to 1 right after them.
		if (!vp_GUIManager.instance.ShowFBScreen) {
			Time.timeScale = 0;
		}
		CountRecordBeatenPoints();
		CountObjectivePoints();
		CountBonusPoints();
		Time.timeScale = 1;
	}

	int recordBeatenPoints;
	int objectivePoints;
	int bonusPoints;
	/// <summary>
	/// Takes the points of the success list's result_record icon, but only when the record was
	/// beaten, and fades the icon out if it carries points. If there are several such icons, the
	/// last one in the list sets the value.
	/// </summary>
	private void CountRecordBeatenPoints() {
		recordBeatenPoints = 0;
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnimsSuccess) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				if (fbEI.msgName == "result_record")
					if (result.recordBeaten) {
						if (fbEI.points > 0)
							AlphaFade.Do(fbEI.gameObject, 0.5f, 1, 0, null, false);
						recordBeatenPoints = fbEI.points;
					}
			}
		}
	}
	
	/// <summary>
	/// Same walk for the result_objective_points icon, with no record condition.
	/// </summary>
	private void CountObjectivePoints() {
		objectivePoints = 0;
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnimsSuccess) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				if (fbEI.msgName == "result_objective_points") {
					if (fbEI.points > 0)
						AlphaFade.Do(fbEI.gameObject, 0.5f, 1, 0, null, false);
					objectivePoints = fbEI.points;
				}
			}
		}
    }
	
	/// <summary>
	/// Takes the points of a result_nice_run or result_perfect_run icon. If both are present,
	/// whichever comes last in the list sets bonusPoints.
	/// </summary>
	private void CountBonusPoints() {
		bonusPoints = 0;
		foreach (GUIAnimationEvent guiAnimationEvent in listGUIAnimsSuccess) {
			foreach (Transform transf in guiAnimationEvent.transforms) {
				FacebookExternalIcon fbEI = transf.GetComponent<FacebookExternalIcon>();
				if (fbEI.msgName == "result_nice_run" ||
				   fbEI.msgName == "result_perfect_run") {
					{
						if (fbEI.points > 0)
							AlphaFade.Do(fbEI.gameObject, 0.5f, 1, 0, null, false);
						bonusPoints = fbEI.points;
					}
				}
			}
		}
    }
	
	// Update is called once per frame
	void Update () {
		// The first ended touch stops the animation and the tally where they are. Every later one
		// calls ResultScreenHasFinished, which destroys this screen's object.
		if (Input.touchCount > 0) {
			if (Input.GetTouch(0).phase == TouchPhase.Ended ) {
				if (!screenHasBeenSkipped) {
					screenHasBeenSkipped = true;
					StopAllCoroutines();
				}
				else
					GameManager.manager.ResultScreenHasFinished(eventSetup, result.success);
			}
		}
	}

	/// <summary>
	/// Inspector group of icon transforms. The coroutines use its transforms, and the msgName they
	/// test is the one on each icon's FacebookExternalIcon.
	/// </summary>
	[System.Serializable]
	public class GUIAnimationEvent {
		public List<Transform> transforms;
		public string msgName;
	}
}
