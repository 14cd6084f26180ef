using UnityEngine;

/// <summary>
/// The NGUI panels of the game; sessionResult is the session's result panel.
/// </summary>
public class UINGUI : MonoBehaviour {
	public static UINGUI manager;

	public Transform sessionResult;

	void Awake () {
		manager = this;
	}
}
