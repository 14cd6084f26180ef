// Plain stand-in of the engine API for running the game's scripts outside the engine: scripts, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, Engine.NoArg); }
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = Engine.FindMethod(GetType(), methodName, value != Engine.NoArg);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var r = Engine.CallMethod(this, m, value) as IEnumerator;
			return r == null ? null : Engine.StartCoroutine(this, r);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines) if (c.owner == this && c.root == routine) c.done = true; }
		public void StopAllCoroutines() { foreach (var c in Engine.coroutines) if (c.owner == this) c.done = true; }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.PendingInvoke { owner = this, name = methodName, at = Time.timeD + time, rate = -1f, frame = Time.frameCount }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.PendingInvoke { owner = this, name = methodName, at = Time.timeD + time, rate = repeatRate, repeat = true, frame = Time.frameCount }); }
		public void CancelInvoke(string methodName) { foreach (var i in Engine.invokes) if (i.owner == this && i.name == methodName) i.cancelled = true; }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal bool done;
	}
	/// <summary>
	/// A plain class holding the seconds, with no YieldInstruction base as in Unity.
	/// </summary>
	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
