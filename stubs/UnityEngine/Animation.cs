// Plain stand-in of the engine API for running the game's scripts outside the engine: legacy animation states whose time advances with the loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AnimationClip : Object {
		/// <summary>A clip the host names, with its length in seconds.</summary>
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; set; } = 1f;
	}

	public class AnimationEvent { }

	public class AnimationState {
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public void AddMixingTransform(Transform mix) { }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		internal void Advance(float dt) {
			if (!enabled) return;
			time += speed * dt;
			float len = length;
			if (len <= 0f) { if (wrapMode != WrapMode.Loop && wrapMode != WrapMode.PingPong && wrapMode != WrapMode.ClampForever) { enabled = false; time = 0f; } return; }
			switch (wrapMode) {
				case WrapMode.Loop:
				case WrapMode.PingPong:
					break;
				case WrapMode.ClampForever:
					time = Mathf.Clamp(time, 0f, len);
					break;
				default:
					if (time >= len || time < 0f) { enabled = false; time = 0f; }
					break;
			}
		}
	}

	/// <summary>Holds states by clip name; Play enables a state, the player loop advances time by speed, Once/Default states stop at their end, Loop repeats, ClampForever stays.</summary>
	public class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		/// <summary>Host helper: a state with a new clip of the given length.</summary>
		public AnimationState AddState(string name, float length) {
			var s = new AnimationState { name = name, clip = new AnimationClip(name, length) };
			states.Add(s);
			return s;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.enabled; }

		public bool Play(string animation) {
			var s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (var o in states)
				if (o != s && o.enabled && o.layer == s.layer) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		public void Blend(string animation, float targetWeight, float fadeLength) {
			var s = this[animation];
			if (s == null) return;
			s.enabled = true;
			s.weight = targetWeight;
		}
		public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

		internal override void OnCloned(Component source) { states = states.Select(s => s.Copy()).ToList(); }
		internal static void AdvanceAll(float dt) {
			foreach (var c in Engine.components.ToArray())
				if (c is Animation a && a.enabled && !a.destroyed && a.gameObject.alive)
					foreach (var s in a.states.ToArray()) s.Advance(dt);
		}
	}

}
