using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The frame's fingers: those that began this frame, whether one was pressed, and those held on the
/// screen now.
/// </summary>
public class FingerEvents : MonoBehaviour {
	public static FingerEvents manager;

	public List<int> listFingerStarted;
	public bool fingerHasBeenPressed;
	public List<int> listFingerOnMe;

	void Awake () {
		manager = this;
		listFingerStarted = new List<int>();
		listFingerOnMe = new List<int>();
	}

	/// <summary>
	/// Runs before the scripts that read it, as the project orders its input managers first.
	/// </summary>
	void Update () {
		listFingerStarted.Clear();
		listFingerOnMe.Clear();
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began)
				listFingerStarted.Add(touch.fingerId);
			if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				listFingerOnMe.Add(touch.fingerId);
		}
		fingerHasBeenPressed = listFingerStarted.Count > 0;
	}
}
