using UnityEngine;

/// <summary>
/// The bonus aiming sight; once stopped it gives its bonus or not.
/// </summary>
public class ViseurBonus : MonoBehaviour {
	public void StopViseurBonus(bool giveBonus) {
		enabled = false;
		Debug.Log("ViseurBonus stopped, bonus " + giveBonus);
	}
}
