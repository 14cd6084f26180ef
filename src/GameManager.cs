/*
 * Runs play sessions across scene loads. It survives loads and chains events, either as one single
 * event or as a challenge of randomly drawn events. StartEvent shows a loading screen and loads
 * the event's scene. The event then calls EventIsOver, which builds the result, updates the
 * event's level and record, opens the result screen and adds points and victories to
 * resultSession. When that screen finishes, ResultScreenHasFinished either starts the next
 * challenge event or closes the session: it fills in the victory and medal and opens the session
 * screen, whose replay button starts the same kind of session again.
 */
using UnityEngine;
using System.Collections.Generic;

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
	[HideInInspector] public List<AthleticEventsSetup.EventSetup> listChainEvents;
	[HideInInspector] public int indexCurrEvent;
	private AthleticEventsSetup.EventSetup currEventSetup;
	private AthleticEventsSetup.EventSetup singleEventSetup;
	private bool singleEventSessionRecordBeaten;
	public int nEventsPerColumn;
	public bool debug;
	/// <summary>
	/// Challenge level, starting at 1. It indexes the mode's nEvents and is given to every drawn
	/// event.
	/// </summary>
	private int level = 1;
	private AthleticEventsSetup.ResultSession resultSession;

	void Awake () {
		manager = this;
		listChainEvents = new List<AthleticEventsSetup.EventSetup>();
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// The level the challenge sessions are played at.
	/// </summary>
	public int Level {
		set {
			level = value;
		}
	}

	/// <summary>
	/// Draws nEvents different events among those whose media are available.
	/// </summary>
	private void PrepareNewListChainEvents(int nEvents) {
		// Draws without replacement, so no event repeats. Fewer available events than nEvents
		// gives a shorter list, and no available events gives an empty one.
		List<AthleticEventsSetup.EventSetup> listAvailable = AthleticEventsSetup.manager.listEventSetups.FindAll(e => e.mediaIsInResources || e.mediaAssetBundleIsAvailable);
		listChainEvents = new List<AthleticEventsSetup.EventSetup>();
		while (listChainEvents.Count < nEvents && listAvailable.Count > 0) {
			int index = Random.Range(0, listAvailable.Count);
			listChainEvents.Add(listAvailable[index]);
			listAvailable.RemoveAt(index);
		}
		indexCurrEvent = 0;
	}

	public void ReplayButtonHasBeenHitFromSessionResultScreen() {
		// The session screen is destroyed before the new session starts.
		Destroy(eventResultSessionScreenGO);
		if (GameModesManager.manager.currGameMode == GameModesManager.GAME_MODES.singleEvent)
			StartSingleEventSession(singleEventSetup, singleEventSetup.level);
		else
			StartChallengeSession();
	}

	public void StartSingleEventSession(AthleticEventsSetup.EventSetup eventSetup, int level) {
		GameModesManager.manager.currGameMode = GameModesManager.GAME_MODES.singleEvent;
		singleEventSetup = eventSetup;
		// The level is written into the shared setup object, and EventIsOver reads it back from
		// there.
		eventSetup.level = level;
		listChainEvents = new List<AthleticEventsSetup.EventSetup>();
		listChainEvents.Add(eventSetup);
		indexCurrEvent = 0;
		// Cleared for each session, so the flag covers only this session's attempts.
		singleEventSessionRecordBeaten = false;
		resultSession = new AthleticEventsSetup.ResultSession();
		resultSession.gameMode = GameModesManager.GAME_MODES.singleEvent;
		resultSession.level = level;
		StartEvent(eventSetup, true);
	}

	public void StartChallengeSession() {
		int[] nEvents = GameModesManager.manager.dicoGameModes[GameModesManager.GAME_MODES.challenge].nEvents;
		// The level picks the event count, capped at the array's last entry. With nEvents {3, 4,
		// 5}, level 2 plays 4 events and level 7 plays 5. The level must be at least 1.
		PrepareNewListChainEvents(nEvents[Mathf.Min(level, nEvents.Length) - 1]);
		// With nothing available, the game mode stays as it was and no event starts.
		if (listChainEvents.Count == 0)
			return;
		GameModesManager.manager.currGameMode = GameModesManager.GAME_MODES.challenge;
		foreach (AthleticEventsSetup.EventSetup eventSetup in listChainEvents)
			eventSetup.level = level;
		resultSession = new AthleticEventsSetup.ResultSession();
		resultSession.gameMode = GameModesManager.GAME_MODES.challenge;
		resultSession.level = level;
		StartEvent(listChainEvents[0], true);
	}

	/// <summary>
	/// Shows the loading screen (vertical for a portrait event) and loads the event's scene. With
	/// notifyLevel, the loading screen's LevelNotification shows the event's level and stays through
	/// the load until it destroys itself.
	/// </summary>
	public void StartEvent(AthleticEventsSetup.EventSetup eventSetup, bool notifyLevel) {
		currEventSetup = eventSetup;
		eventLoadingScreenGO = (GameObject)Instantiate(IsPortrait(eventSetup) ? eventLoadingScreenVerticalGOPrefab : eventLoadingScreenHorizontalGOPrefab);
		if (notifyLevel) {
			LevelNotification levelNotification = eventLoadingScreenGO.GetComponentInChildren<LevelNotification>();
			// The shown level is capped at the number of medal objects, so level 5 with three
			// medals shows 3.
			levelNotification.level = Mathf.Min(eventSetup.level, levelNotification.medalsGO.Length);
			// Detaching it first lets DontDestroyOnLoad keep it through the scene load, because
			// that call only works on root objects.
			levelNotification.transform.parent = null;
			DontDestroyOnLoad(levelNotification.gameObject);
		}
		PlayerManager.manager.sessionLevel = eventSetup.level;
		Application.LoadLevel(eventSetup.sceneName);
	}

	private static bool IsPortrait(AthleticEventsSetup.EventSetup eventSetup) {
		return eventSetup.screenOrientation == ScreenOrientation.Portrait || eventSetup.screenOrientation == ScreenOrientation.PortraitUpsideDown;
	}

	private void DisableAllRenderers() {
	}

	/// <summary>
	/// Called at the end of an event. It needs currEventSetup from StartEvent and the current
	/// AthleticEvent.manager for the objective. Points come from the record, the objective reached
	/// or not, and a first-time bonus.
	/// </summary>
	public void EventIsOver(float performance, bool objectiveReached, bool recordBeaten) {
		AthleticEventsSetup.ObjectiveSetup objectiveSetup = AthleticEvent.manager.objectiveSetup;
		AthleticEventsSetup.Result result = new AthleticEventsSetup.Result();
		result.level = currEventSetup.level;
		result.performance = performance;
		result.objective = AthleticEvent.manager.objective;
		result.objectiveReached = objectiveReached;
		result.recordBeaten = recordBeaten;
		result.recordBeatenPts = recordBeaten ? currEventSetup.ptsIfPersonalRecordBeaten : 0;
		result.objectivePts = objectiveReached ? objectiveSetup.ptsIfObjectiveReached : objectiveSetup.ptsIfObjectiveNotReached;
		// The first-time bonus is paid once per level. Reaching level 3 with levelReached 2 pays
		// it and raises levelReached to 3, so a second win at level 3 does not pay it again.
		if (objectiveReached && currEventSetup.levelReached < result.level) {
			result.objectiveFirstTimePts = objectiveSetup.ptsIfObjectiveReachedFirstTime;
			currEventSetup.levelReached = result.level;
		}
		// The medal counts the objectives (bronze, silver, gold) the performance reaches.
		if (objectiveReached) {
			// For time records lower is better, so a time counts when it is at or below a medal
			// objective; other records count when at or above it. A 12.0 s time against objectives
			// 14, 12.5 and 11 counts two, which gives medal 2.
			foreach (AthleticEventsSetup.ObjectiveSetup medalObjective in currEventSetup.listObjectiveSetups)
				if (currEventSetup.recordType == AthleticEventsSetup.RECORD.time ? performance <= medalObjective.objective : performance >= medalObjective.objective)
					result.medal++;
			// A reached objective that meets no medal objective still gets 1, and anything above
			// three is capped at 3.
			result.medal = Mathf.Clamp(result.medal, 1, 3);
		}
		if (recordBeaten)
			currEventSetup.persoRecord = performance;
		singleEventSessionRecordBeaten |= recordBeaten;

		eventResultScreenGO = (GameObject)Instantiate(IsPortrait(currEventSetup) ? eventResultScreenVerticalGOPrefab : eventResultScreenHorizontalGOPrefab);
		EventResultsScreen eventResultsScreen = eventResultScreenGO.GetComponent<EventResultsScreen>();
		eventResultsScreen.eventSetup = currEventSetup;
		eventResultsScreen.result = result;
		// The screen gets the total from before this event, whose points are added just after.
		eventResultsScreen.startTotalPts = resultSession.totalPoints;

		resultSession.totalPoints += result.objectivePts + result.objectiveFirstTimePts + result.recordBeatenPts;
		resultSession.nEvents++;
		if (objectiveReached) {
			resultSession.nVictories++;
			// Medal 1 counts as bronze and 2 as silver; any other value, which is 3 after the
			// clamp, counts as gold.
			if (result.medal == 1)
				resultSession.nBronzeVictories++;
			else if (result.medal == 2)
				resultSession.nSilverVictories++;
			else
				resultSession.nGoldVictories++;
		}
	}

	/// <summary>
	/// The challenge is won with the mode's objective points or objective victories; its medal is the
	/// mean of the events' medals.
	/// </summary>
	private void ChallengeSessionIsOver() {
		GameModesManager.GameMode gameMode = GameModesManager.manager.dicoGameModes[GameModesManager.GAME_MODES.challenge];
		resultSession.victoryReached = resultSession.totalPoints >= gameMode.objectivePts || resultSession.nVictories >= gameMode.objectiveVictories;
		// Integer division floors the mean, and lost events count 0. Bronze, silver and gold over
		// three events give 6 / 3 = 2. One gold in three gives 3 / 3 = 1, and one silver in three
		// gives 0, which the clamp lifts to 1. nEvents must not be 0.
		resultSession.medal = Mathf.Clamp((resultSession.nBronzeVictories + 2 * resultSession.nSilverVictories + 3 * resultSession.nGoldVictories) / resultSession.nEvents, 1, 3);
		ShowSessionScreen();
	}

	private void SingleEventSessionIsOver(AthleticEventsSetup.EventSetup eventSetup) {
		resultSession.singleEventSetup = eventSetup;
		resultSession.recordBeaten = singleEventSessionRecordBeaten;
		resultSession.victoryReached = resultSession.nVictories > 0;
		// The best medal over the session's attempts, or 1 when there is no silver or gold.
		resultSession.medal = resultSession.nGoldVictories > 0 ? 3 : resultSession.nSilverVictories > 0 ? 2 : 1;
		ShowSessionScreen();
	}

	private void ShowSessionScreen() {
		// The orientation follows the last event played.
		eventResultSessionScreenGO = (GameObject)Instantiate(IsPortrait(currEventSetup) ? eventResultSessionScreenVerticalGOPrefab : eventResultSessionScreenHorizontalGOPrefab);
		eventResultSessionScreenGO.GetComponent<EventSessionScreen>().resultSession = resultSession;
	}

	public void ResultScreenHasFinished(AthleticEventsSetup.EventSetup eventSetup, bool objectiveReached) {
		Destroy(eventResultScreenGO);
		// A single-event session ends after each result screen. A challenge moves to the next
		// drawn event, without the level notification, until the list is used up.
		if (GameModesManager.manager.currGameMode == GameModesManager.GAME_MODES.singleEvent) {
			SingleEventSessionIsOver(eventSetup);
			return;
		}
		indexCurrEvent++;
		if (indexCurrEvent < listChainEvents.Count)
			StartEvent(listChainEvents[indexCurrEvent], false);
		else
			ChallengeSessionIsOver();
	}

	public static void SetLayerRecursive(Transform parent, int layer) {
	}
}
