/*
 * Exposes a static manager field and setters for an objective, an achieved value and a units
 * string.
 */
using UnityEngine;

public class AchievedVSObjective : MonoBehaviour {
	public static AchievedVSObjective manager;

	void Awake () {
	}

	public void SetObjective(int value) {
	}

	public void SetAchieved(int value) {
	}

	public void SetUnits(string value) {
	}
}
