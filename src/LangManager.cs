using UnityEngine;

/// <summary>
/// The texts of the chosen language, shared through manager.
/// </summary>
public class LangManager : MonoBehaviour {
	public static LangManager manager;

	void Awake() {
		manager = this;
	}
}
