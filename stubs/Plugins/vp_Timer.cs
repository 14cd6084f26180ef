// Stand-in for the UFPS timer (vp_Timer): only the members the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls a callback once, delay seconds of game time later; the player loop fires it (Host.onFrame).
/// </summary>
public class vp_Timer {
	public delegate void Callback();

	class Pending {
		public float due;
		public Callback callback;
	}

	static List<Pending> pending = new List<Pending>();
	static float lastTime;

	public static void In(float delay, Callback callback) {
		ForgetIfReset();
		pending.Add(new Pending { due = Time.time + delay, callback = callback });
		Host.onFrame -= Tick;
		Host.onFrame += Tick;
	}

	/// <summary>
	/// Time going back means the engine was reset: timers of the old run are dropped.
	/// </summary>
	static void ForgetIfReset() {
		if (Time.time < lastTime)
			pending.Clear();
		lastTime = Time.time;
	}

	static void Tick() {
		ForgetIfReset();
		List<Pending> due = pending.FindAll(p => p.due <= Time.time);
		due.Sort((a, b) => a.due.CompareTo(b.due));
		foreach (Pending p in due) {
			pending.Remove(p);
			p.callback();
		}
	}
}
