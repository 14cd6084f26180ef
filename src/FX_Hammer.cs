using UnityEngine;

/// <summary>
/// Sits on the hammer prop. boosterGFX is its child that holds the booster particle emitters.
/// </summary>
public class FX_Hammer : MonoBehaviour {
	public GameObject boosterGFX;
}
