// Plain stand-in of the engine API for running the game's scripts outside the engine: keys, mouse and touches as the host feeds them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Only finger id, position and phase exist here, unlike Unity's Touch, which also carries
	/// deltaPosition, tapCount and more.
	/// </summary>
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static List<KeyValuePair<KeyCode, bool>> pendingKeys = new List<KeyValuePair<KeyCode, bool>>();
		internal static List<Touch> pendingTouches = new List<Touch>();
		static Dictionary<int, Vector2> heldFingers = new Dictionary<int, Vector2>();
		static Touch[] current = new Touch[0];
		static Vector3 mouse;
		internal static Vector3? pendingMouse;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }

		internal static void Press(KeyCode k, bool pressed) { pendingKeys.Add(new KeyValuePair<KeyCode, bool>(k, pressed)); }

		internal static void BeginFrame() {
			down.Clear(); up.Clear();
			bool mouseGiven = pendingMouse.HasValue || pendingKeys.Any(p => p.Key >= KeyCode.Mouse0 && p.Key <= KeyCode.Mouse6);
			if (pendingMouse.HasValue) mouse = pendingMouse.Value;
			pendingMouse = null;
			var list = new List<Touch>(pendingTouches);
			foreach (var f in heldFingers)
				if (!list.Any(t => t.fingerId == f.Key))
					list.Add(new Touch { fingerId = f.Key, position = f.Value, phase = TouchPhase.Stationary });
			pendingTouches.Clear();
			foreach (var t in list) {
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) heldFingers.Remove(t.fingerId);
				else heldFingers[t.fingerId] = t.position;
			}
			current = list.OrderBy(t => t.fingerId).ToArray();
			// the first touch moves and presses the mouse, unless the host gave the mouse
			if (!mouseGiven && current.Length > 0) {
				var t0 = current[0];
				mouse = t0.position;
				if (t0.phase == TouchPhase.Began) pendingKeys.Add(new KeyValuePair<KeyCode, bool>(KeyCode.Mouse0, true));
				if (t0.phase == TouchPhase.Ended || t0.phase == TouchPhase.Canceled) pendingKeys.Add(new KeyValuePair<KeyCode, bool>(KeyCode.Mouse0, false));
			}
			foreach (var p in pendingKeys) {
				if (p.Value) { if (held.Add(p.Key)) down.Add(p.Key); }
				else if (held.Remove(p.Key)) up.Add(p.Key);
			}
			pendingKeys.Clear();
		}
		internal static void Reset() {
			held.Clear(); down.Clear(); up.Clear(); pendingKeys.Clear(); pendingTouches.Clear(); heldFingers.Clear();
			current = new Touch[0]; mouse = Vector3.zero; pendingMouse = null;
		}
	}

	/// <summary>
	/// Only finger id and phase exist here, while Unity's iPhoneTouch also had a position.
	/// </summary>
	public struct iPhoneTouch {
		public int fingerId { get; set; }
		public iPhoneTouchPhase phase { get; set; }
		internal static iPhoneTouch From(Touch t) {
			return new iPhoneTouch { fingerId = t.fingerId, phase = (iPhoneTouchPhase)t.phase };
		}
	}

	public static class iPhoneInput {
		public static int touchCount { get { return Input.touchCount; } }
		public static iPhoneTouch[] touches { get { return Input.touches.Select(iPhoneTouch.From).ToArray(); } }
	}
}
