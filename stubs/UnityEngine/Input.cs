// Plain stand-in of the engine API for running the game's scripts outside the engine: keys, mouse, touches and tilt as the host feeds them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static List<KeyValuePair<KeyCode, bool>> pendingKeys = new List<KeyValuePair<KeyCode, bool>>();
		internal static List<Touch> pendingTouches = new List<Touch>();
		static Dictionary<int, Vector2> heldFingers = new Dictionary<int, Vector2>();
		static Touch[] current = new Touch[0];
		static Vector3 mouse, lastMouse;
		internal static Vector3? pendingMouse;
		internal static Vector3 accel = new Vector3(0, 0, -1);

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static Vector3 acceleration { get { return accel; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFor(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFor(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFor(name)); }
		static KeyCode KeyFor(string name) {
			switch (name) {
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
			}
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			KeyCode k;
			return Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None;
		}

		public static bool GetButton(string name) { return ButtonKeys(name).Any(GetKey); }
		public static bool GetButtonDown(string name) { return ButtonKeys(name).Any(GetKeyDown); }
		static KeyCode[] ButtonKeys(string name) {
			switch (name) {
				case "Fire1": return new[] { KeyCode.LeftControl, KeyCode.Mouse0 };
				case "Fire2": return new[] { KeyCode.LeftAlt, KeyCode.Mouse1 };
				case "Fire3": return new[] { KeyCode.LeftCommand, KeyCode.Mouse2 };
				case "Jump": return new[] { KeyCode.Space };
				case "Submit": return new[] { KeyCode.Return };
				case "Cancel": return new[] { KeyCode.Escape };
			}
			return new KeyCode[0];
		}
		public static float GetAxis(string name) {
			switch (name) {
				case "Horizontal": return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1f : 0f) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1f : 0f);
				case "Mouse X": return (mouse.x - lastMouse.x) * 0.1f;
				case "Mouse Y": return (mouse.y - lastMouse.y) * 0.1f;
			}
			return 0f;
		}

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
			lastMouse = mouse;
			bool mouseGiven = pendingMouse.HasValue || pendingKeys.Any(p => p.Key >= KeyCode.Mouse0 && p.Key <= KeyCode.Mouse6);
			if (pendingMouse.HasValue) mouse = pendingMouse.Value;
			pendingMouse = null;
			var list = new List<Touch>();
			foreach (var t in pendingTouches) {
				var n = t;
				Vector2 last;
				n.deltaPosition = n.phase != TouchPhase.Began && heldFingers.TryGetValue(t.fingerId, out last) ? t.position - last : Vector2.zero;
				n.deltaTime = Host.frameDeltaTime;
				n.rawPosition = t.position;
				if (n.tapCount == 0) n.tapCount = 1;
				list.Add(n);
			}
			foreach (var f in heldFingers)
				if (!list.Any(t => t.fingerId == f.Key))
					list.Add(new Touch { fingerId = f.Key, position = f.Value, rawPosition = f.Value, phase = TouchPhase.Stationary, deltaTime = Host.frameDeltaTime, tapCount = 1 });
			pendingTouches.Clear();
			foreach (var t in list) {
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) heldFingers.Remove(t.fingerId);
				else heldFingers[t.fingerId] = t.position;
			}
			current = list.OrderBy(t => t.fingerId).ToArray();
			if (simulateMouseWithTouches && !mouseGiven && current.Length > 0) {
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
		internal static void EndFrame() { }
		internal static void Reset() {
			held.Clear(); down.Clear(); up.Clear(); pendingKeys.Clear(); pendingTouches.Clear(); heldFingers.Clear();
			current = new Touch[0]; mouse = lastMouse = Vector3.zero; pendingMouse = null; accel = new Vector3(0, 0, -1);
		}
	}

	public struct iPhoneTouch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public iPhoneTouchPhase phase { get; set; }
		internal static iPhoneTouch From(Touch t) {
			return new iPhoneTouch { fingerId = t.fingerId, position = t.position, deltaPosition = t.deltaPosition, deltaTime = t.deltaTime, tapCount = t.tapCount, phase = (iPhoneTouchPhase)t.phase };
		}
	}

	public static class iPhoneInput {
		public static int touchCount { get { return Input.touchCount; } }
		public static iPhoneTouch[] touches { get { return Input.touches.Select(iPhoneTouch.From).ToArray(); } }
		public static iPhoneTouch GetTouch(int index) { return iPhoneTouch.From(Input.GetTouch(index)); }
		public static Vector3 acceleration { get { return Input.acceleration; } }
		public static bool multiTouchEnabled { get { return Input.multiTouchEnabled; } set { Input.multiTouchEnabled = value; } }
	}
}
