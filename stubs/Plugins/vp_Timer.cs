// Stand-in for the UFPS timer (vp_Timer): only the members the game's scripts call.
using System;
using UnityEngine;

/// <summary>
/// Calls a callback once, delay seconds of game time later; the player loop fires it (Host.onFrame).
/// </summary>
public class vp_Timer {
	public delegate void Callback();

	public static void In(float delay, Callback callback) {
		float due = Time.time + delay;
		Action tick = null;
		tick = delegate () {
			if (Time.time < due)
				return;
			Host.onFrame -= tick;
			callback();
		};
		Host.onFrame += tick;
	}
}
