using UnityEngine;

/// <summary>
/// Shared player state: loadNextScene and the session level read by PatternManager.
/// </summary>
public class PlayerManager : MonoBehaviour
{
	public static PlayerManager manager;
	public bool loadNextScene;
	/// <summary>
	/// The level of the event in play; GameManager sets it before it loads the event's scene.
	/// </summary>
	public int sessionLevel;

	void Awake()
	{
		manager = this;
	}

	/// <summary>
	/// Starts the session state of the scene being loaded.
	/// </summary>
	public void InitSession()
	{
		loadNextScene = false;
	}
}
