// Plain stand-in of the engine API for running the game's scripts outside the engine: game objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool isPrefabRoot;
		internal bool kept;
		Transform _transform;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			_transform = (Transform)Engine.CreateComponent(this, typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept as the layer here, while Unity accepts only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored as the tag here, while Unity rejects a tag that is not defined in
		/// the project.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }

		// in the scene (not a prefab template), not destroyed, active in the hierarchy
		internal bool inScene { get { return !transform.root.gameObject.isPrefabRoot; } }
		internal bool alive { get { return !destroyed && activeInHierarchy && inScene; } }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// This is set-only here, while Unity's obsolete active property also has a getter.
		/// </summary>
		public bool active { set { SetActive(value); } }
		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			bool was = alive;
			activeSelfField = value;
			Engine.AliveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
		public Component AddComponent(string className) {
			var t = Engine.FindType(className);
			if (t == null) { Debug.LogError("AddComponent: class '" + className + "' not found"); return null; }
			return AddComponent(t);
		}

		public Component GetComponent(Type type) {
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { foreach (var c in components) if (!c.destroyed && c is T t) return t; return default(T); }
		public Component GetComponent(string type) {
			foreach (var c in components) if (!c.destroyed && Engine.IsTypeNamed(c.GetType(), type)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Collect(typeof(T), false).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return Collect(type, true).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return Collect(typeof(T), true).Cast<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return Collect(typeof(T), true).Cast<T>().ToArray(); }

		// children: the object itself first, then its active hierarchy depth-first (the object itself always)
		List<Component> Collect(Type type, bool children) {
			var l = new List<Component>();
			Walk(this, type, children, l, true);
			return l;
		}
		static void Walk(GameObject g, Type type, bool children, List<Component> l, bool first) {
			if (!first && !g.activeSelf) return;
			foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			if (children) foreach (var t in g.transform.children.ToArray()) Walk(t.gameObject, type, true, l, false);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, Engine.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, options); }

		public static GameObject Find(string name) { return Engine.Find(name); }

		// obsolete shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
