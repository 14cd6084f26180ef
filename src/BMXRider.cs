using UnityEngine;

/// <summary>
/// Marks the BMX rider; BMXEvent only keeps a reference to it.
/// </summary>
public class BMXRider : MonoBehaviour {
}
