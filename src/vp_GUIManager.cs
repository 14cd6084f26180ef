using UnityEngine;

/// <summary>
/// The game's screens manager: while the FB screen shows, time is not frozen; ShowEventResultScreen
/// ends the current event with its recorded performance, which brings up the result screen.
/// </summary>
public class vp_GUIManager : MonoBehaviour {
	public static vp_GUIManager instance;
	public bool ShowFBScreen;

	void Awake() {
		instance = this;
	}

	public void ShowEventResultScreen(AthleticEventsSetup.EventSetup eventSetup, bool success) {
		AthleticEvent.manager.EventIsOverFinished(AthleticEvent.manager.result.performance, success, AthleticEvent.manager.result.recordBeaten);
	}
}
