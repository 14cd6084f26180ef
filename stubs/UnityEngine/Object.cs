// Plain stand-in of the engine API for running the game's scripts outside the engine: the base object, cloning and destruction.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		static int nextId = 1;
		internal int id = nextId++;
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name ?? ""; } set { _name = value; } }
		/// <summary>
		/// Always prefixes UnityEngine, while Unity shows a game script's own type name.
		/// </summary>
		public override string ToString() { return name + " (UnityEngine." + GetType().Name + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) {
			if (other == null) return IsNull(this);
			return other is Object o && this == o;
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal Object CloneAsset() {
			var c = (Object)MemberwiseClone();
			c.id = nextId++;
			return c;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Instantiate(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root when given a child object, while Unity applies DontDestroyOnLoad only
			// to root objects and warns for a child.
			if (g != null) g.transform.root.gameObject.kept = true;
		}

		public static Object FindObjectOfType(Type type) { var a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (var g in Engine.objects.ToArray()) {
				if (!g.alive) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(g);
				foreach (var c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
	}

}
