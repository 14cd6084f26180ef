// Plain stand-in of the engine API for running the game's scripts outside the engine: the host's driver (not an engine API) that does the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Host {
		/// <summary>What the game shows or plays, one line each: "log: ", "warning: ", "error: ", "gui: ", "text: ", "sound: ", "url: ".</summary>
		public static List<string> log = new List<string>();
		/// <summary>When true each new log line is also written to the console.</summary>
		public static bool echo;
		/// <summary>The unscaled length of one frame.</summary>
		public static float frameDeltaTime = 1f / 30f;
		/// <summary>Raised once per frame after Update (for plug-in stand-ins).</summary>
		public static event Action onFrame;

		public static void Log(string line) {
			log.Add(line);
			if (echo) Console.WriteLine(line);
		}
		internal static void RaiseFrame() { onFrame?.Invoke(); }

		public static void Reset() {
			foreach (var g in Engine.objects.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			Engine.objects.Clear(); Engine.components.Clear(); Engine.destroyQueue.Clear();
			Engine.coroutines.Clear(); Engine.invokes.Clear(); Engine.building = 0; Engine.loadedLevelName = "";
			log.Clear(); onFrame = null;
			Time.Reset(); Screen.Reset(); Application.Reset(); Input.Reset(); GUI.Reset();
			Random.InitState(0);
			Physics.gravity = new Vector3(0, -9.81f, 0); Physics2D.gravity = new Vector2(0, -9.81f);
		}

		public static void RegisterScene(string name, Action build) {
			if (!Engine.scenes.ContainsKey(name)) Engine.sceneOrder.Add(name);
			Engine.scenes[name] = build;
		}
		/// <summary>Runs a builder as a scene load: components added get Awake/OnEnable only after it returns.</summary>
		public static void Build(Action build) { Engine.RunBuild(build); }
		/// <summary>A template object outside the scene: no messages, not found, survives LoadLevel; Instantiate clones it alive.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name) { isPrefabRoot = true }; }

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Step(); }
		public static void RunFor(float seconds) {
			double end = Time.realD + seconds - 1e-6;
			while (Time.realD < end) Engine.Step();
		}
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000) {
			for (int i = 0; i < maxFrames; i++) {
				if (condition()) return true;
				Engine.Step();
			}
			return condition();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

		// input, effective from the next Step
		public static void Touch(int fingerId, TouchPhase phase, Vector2 position) {
			Input.pendingTouches.RemoveAll(t => t.fingerId == fingerId);
			Input.pendingTouches.Add(new UnityEngine.Touch { fingerId = fingerId, phase = phase, position = position });
		}
		/// <summary>A touch that begins on one frame and ends on the next (runs two Steps).</summary>
		public static void Tap(Vector2 position) {
			Touch(0, TouchPhase.Began, position); Step();
			Touch(0, TouchPhase.Ended, position); Step();
		}
		public static void KeyDown(KeyCode k) { Input.Press(k, true); }
		public static void KeyUp(KeyCode k) { Input.Press(k, false); }
		public static void MouseMove(Vector3 position) { Input.pendingMouse = position; }
		public static void MouseDown(int button) { Input.Press(KeyCode.Mouse0 + button, true); }
		public static void MouseUp(int button) { Input.Press(KeyCode.Mouse0 + button, false); }

		// physics events
		/// <summary>OnCollisionEnter(Collision) on every script of both objects, when both are active with their colliders enabled;
		/// OnCollisionEnter2D(Collision2D) when one of them moves by a Rigidbody2D, as 2D physics reports it (the same for Exit).</summary>
		public static void Collide(GameObject a, GameObject b) { if (Live(a) && Live(b)) Contact(a, b, "OnCollisionEnter"); }
		public static void Separate(GameObject a, GameObject b) { Contact(a, b, "OnCollisionExit"); }
		/// <summary>OnTriggerEnter(Collider) on both with the other's collider (one is added when it has none), when both are active with their colliders enabled;
		/// OnTriggerEnter2D(Collider2D) when one of them moves by a Rigidbody2D.</summary>
		public static void Trigger(GameObject a, GameObject b) {
			if (Live(a) && Live(b)) { Trig(a, b); Trig(b, a); }
		}
		static bool Live(GameObject g) { return g != null && g.activeInHierarchy && (g.GetComponent<Collider>() == null || g.GetComponent<Collider>().enabled); }
		static void Trig(GameObject self, GameObject other) {
			if (Is2D(self, other)) Engine.SendAll(self, "OnTriggerEnter2D", other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>());
			else Engine.SendAll(self, "OnTriggerEnter", ColliderOf(other));
		}
		/// <summary>2D physics reports the contact when one of the two moves by a Rigidbody2D.</summary>
		static bool Is2D(GameObject a, GameObject b) { return a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null; }
		static Collider ColliderOf(GameObject g) { return g.GetComponent<Collider>() ?? g.AddComponent<BoxCollider>(); }
		static void Contact(GameObject a, GameObject b, string message) {
			var point = (a.transform.position + b.transform.position) * 0.5f;
			Deliver(a, b, message, point);
			Deliver(b, a, message, point);
		}
		static void Deliver(GameObject self, GameObject other, string message, Vector3 point) {
			if (self == null || other == null) return;
			if (Is2D(self, other)) { Engine.SendAll(self, message + "2D", new Collision2D { gameObject = other }); return; }
			var col = other.GetComponent<Collider>();
			var c = new Collision {
				gameObject = other, collider = col,
				contacts = new[] { new ContactPoint { point = point } }
			};
			Engine.SendAll(self, message, c);
		}
	}
}
