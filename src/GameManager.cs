using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the flow between events: loading screens, result screens, session results and the chain of
/// events in a session. Each screen has a horizontal and a vertical prefab.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager manager;
	public GameObject eventLoadingScreenHorizontalGOPrefab;
	public GameObject eventLoadingScreenVerticalGOPrefab;
	public GameObject eventResultScreenHorizontalGOPrefab;
	public GameObject eventResultScreenVerticalGOPrefab;
	public GameObject eventResultSessionScreenHorizontalGOPrefab;
	public GameObject eventResultSessionScreenVerticalGOPrefab;
	[HideInInspector] private GameObject eventLoadingScreenGO;
	private GameObject eventResultScreenGO;
	private GameObject eventResultSessionScreenGO;
	/// <summary>
	/// Events of the current session in play order, with indexCurrEvent pointing at the one in
	/// progress.
	/// </summary>
	[HideInInspector] public List<AthleticEventsSetup.EventSetup> listChainEvents;
	[HideInInspector] public int indexCurrEvent;
	private AthleticEventsSetup.EventSetup currEventSetup;
	private AthleticEventsSetup.EventSetup singleEventSetup;
	private bool singleEventSessionRecordBeaten;
	public int nEventsPerColumn;
	public bool debug;

	void Awake () {
	}

	public int Level {
		set {
		}
	}

	private void PrepareNewListChainEvents(int nEvents) {
	}

	public void ReplayButtonHasBeenHitFromSessionResultScreen() {
	}

	public void StartSingleEventSession(AthleticEventsSetup.EventSetup eventSetup, int level) {
	}

	public void StartChallengeSession() {
	}

	public void StartEvent(AthleticEventsSetup.EventSetup eventSetup, bool notifyLevel) {
	}

	private void DisableAllRenderers() {
	}

	/// <summary>
	/// Called by an event when it ends, with its performance and whether the objective was reached
	/// and the record beaten.
	/// </summary>
	public void EventIsOver(float performance, bool objectiveReached, bool recordBeaten) {
	}

	private void ChallengeSessionIsOver() {
	}

	private void SingleEventSessionIsOver(AthleticEventsSetup.EventSetup eventSetup) {
	}

	/// <summary>
	/// Called from EventResultsScreen on the second finished tap after the screen was skipped.
	/// </summary>
	public void ResultScreenHasFinished(AthleticEventsSetup.EventSetup eventSetup, bool objectiveReached) {
	}

	public static void SetLayerRecursive(Transform parent, int layer) {
	}
}
