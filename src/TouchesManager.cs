using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tracks the fingers on the screen from the frame's touches.
/// </summary>
public class TouchesManager : MonoBehaviour {
	public static TouchesManager manager;

	Dictionary<int, Finger> dicoFingers;
	int frameFingersRead = -1;

	void Awake () {
		manager = this;
		dicoFingers = new Dictionary<int, Finger>();
	}

	void Update () {
		ReadFingers();
	}

	/// <summary>
	/// Once a frame: a finger counts its time without moving while it is stationary, from 0 when it
	/// began or moved, and is dropped the frame after it lifted.
	/// </summary>
	void ReadFingers () {
		if (frameFingersRead == Time.frameCount)
			return;
		frameFingersRead = Time.frameCount;
		Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();
		foreach (Touch touch in Input.touches) {
			Finger finger;
			if (!dicoFingers.TryGetValue(touch.fingerId, out finger) || touch.phase == TouchPhase.Began)
				finger = new Finger();
			finger.phase = (FingerPhase)touch.phase;
			if (touch.phase == TouchPhase.Stationary)
				finger.stationaryTime += Time.deltaTime;
			else if (touch.phase == TouchPhase.Moved)
				finger.stationaryTime = 0;
			fingers[touch.fingerId] = finger;
		}
		dicoFingers = fingers;
	}

	/// <summary>
	/// The finger with that id on the screen this frame (in its Ended frame too), or null.
	/// </summary>
	public Finger FingerWithID(int id) {
		ReadFingers();
		Finger finger;
		dicoFingers.TryGetValue(id, out finger);
		return finger;
	}
}
