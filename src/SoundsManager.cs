using UnityEngine;

/// <summary>
/// The sounds of the game, shared through manager.
/// </summary>
public class SoundsManager : MonoBehaviour {
	public static SoundsManager manager;

	void Awake() {
		manager = this;
	}
}
