using UnityEngine;

/// <summary>
/// Sits on the ball prop. boosterGFXGO is its inactive child that holds the booster particle emitters.
/// </summary>
public class FX_Ball : MonoBehaviour {
	public GameObject boosterGFXGO;
}
