using UnityEngine;

/// <summary>
/// The special effect the player has switched on, and its multiplier.
/// </summary>
public class MoneyTable : MonoBehaviour {
	public static MoneyTable manager;

	public SPFXType currSPFXType;
	public float currSPFXBooster;

	void Awake () {
		manager = this;
	}

	/// <summary>
	/// The multiplier of the special effect on, if it is of that type; 1 (no change) otherwise.
	/// </summary>
	public float GetBoosterForCurrSPFXOfType(SPFXType type) {
		if (currSPFXType == type)
			return currSPFXBooster;
		return 1f;
	}
}
