using UnityEngine;

/// <summary>
/// Referee of the BMX run: the bike reports its landings and the finish reports the arrival here.
/// </summary>
public class EventRunManager : MonoBehaviour {
	public static EventRunManager manager;
	public GameObject bonusGO;
	int nLandings;

	void Awake() {
		manager = this;
	}

	/// <summary>
	/// The first contact puts the rider on the track; each later one is a landing after a jump and raises the bonus.
	/// </summary>
	public void PlayerIsGroundedByAir() {
		if (nLandings++ > 0) {
			((BMXEvent)AthleticEvent.manager).IncreaseBonus();
		}
	}

	public void PlayerIsThere() {
		AthleticEvent.manager.ActionIsOver();
	}
}
