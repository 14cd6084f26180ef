using UnityEngine;

/// <summary>
/// The level's progression: the arrow booster's coefficients and the level's end.
/// </summary>
public class LevelProgressionManager : MonoBehaviour {
	public static LevelProgressionManager manager;

	/// <summary>
	/// Coefficient of each arrow: the run speed it gives at the start, as a part of full speed.
	/// </summary>
	public float[] coefsOfArrow;

	void Awake () {
		manager = this;
	}

	public float GetCoefOfArrow(int index, float refSpeed) {
		return coefsOfArrow[index];
	}

	public void LevelHasEnded() {
		Debug.Log("level has ended");
	}
}
