// Stand-in for the iTween plug-in: only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shakes an object's local position by up to "shakeAmount", fading out over "time" seconds; the player
/// loop drives it (Host.onFrame). The object moves back by the shake's offset when it ends.
/// </summary>
public class iTween {
	class Shake {
		public Transform target;
		public Vector3 amount;
		public float time;
		public float elapsed;
		public Vector3 offset;
		public int frames;
	}

	static List<Shake> shakes = new List<Shake>();

	public static void ShakePosition(GameObject target, Hashtable args) {
		shakes.RemoveAll(s => s.target == null);
		Shake shake = new Shake { target = target.transform };
		if (args["shakeAmount"] != null)
			shake.amount = (Vector3)args["shakeAmount"];
		if (args["time"] != null)
			shake.time = (float)args["time"];
		shakes.Add(shake);
		Host.onFrame -= Tick;
		Host.onFrame += Tick;
	}

	public static void Stop(GameObject target, bool includeChildren) {
		foreach (Shake s in shakes.FindAll(s => s.target != null && (s.target == target.transform || includeChildren && s.target.IsChildOf(target.transform))))
			End(s);
	}

	static void End(Shake s) {
		s.target.localPosition -= s.offset;
		shakes.Remove(s);
	}

	static void Tick() {
		foreach (Shake s in shakes.ToArray()) {
			if (s.target == null) {
				shakes.Remove(s);
				continue;
			}
			s.elapsed += Time.deltaTime;
			if (s.elapsed >= s.time) {
				End(s);
				continue;
			}
			// Alternates sides each frame, shrinking to nothing at the end.
			Vector3 offset = (s.frames++ % 2 == 0 ? 1f : -1f) * (1f - s.elapsed / s.time) * s.amount;
			s.target.localPosition += offset - s.offset;
			s.offset = offset;
		}
	}
}
