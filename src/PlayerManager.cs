using UnityEngine;

/// <summary>
/// Shared player state: loadNextScene and the session level read by PatternManager.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static PlayerManager manager;
	public bool loadNextScene;
}
