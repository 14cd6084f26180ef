using UnityEngine;

/// <summary>
/// The event's background.
/// </summary>
public class BackgroundManager : MonoBehaviour {
}
