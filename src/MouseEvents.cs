using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ids of the fingers, or of the mouse, over the object.
/// </summary>
public class MouseEvents : MonoBehaviour {
	public static MouseEvents manager;

	public List<int> listFingerIDOnMe;

	void Awake () {
		manager = this;
		listFingerIDOnMe = new List<int>();
	}
}
