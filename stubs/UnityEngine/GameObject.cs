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
		public GameObject(string name, params Type[] components) : this(name) {
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool CompareTag(string t) { return _tag == t; }
		public bool isStatic { get; set; }

		// in the scene (not a prefab template), not destroyed, active in the hierarchy
		internal bool inScene { get { return !transform.root.gameObject.isPrefabRoot; } }
		internal bool alive { get { return !destroyed && activeInHierarchy && inScene; } }

		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy {
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) {
			if (activeSelfField == value) return;
			bool was = alive;
			activeSelfField = value;
			Engine.AliveChanged(this, was);
		}
		public void SetActiveRecursively(bool state) {
			foreach (Transform c in transform) c.gameObject.SetActiveRecursively(state);
			SetActive(state);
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
		public Component[] GetComponents(Type type) { return Engine.Typed<Component>(Collect(type, false, false), type); }
		public T[] GetComponents<T>() { return Collect(typeof(T), false, false).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return Collect(type, true, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return Collect(typeof(T), true, false).Cast<T>().FirstOrDefault(); }
		public Component[] GetComponentsInChildren(Type type) { return Engine.Typed<Component>(Collect(type, true, false), type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Engine.Typed<Component>(Collect(type, true, includeInactive), type); }
		public T[] GetComponentsInChildren<T>() { return Collect(typeof(T), true, false).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), true, includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type) {
			for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public Component[] GetComponentsInParent(Type type) {
			var l = new List<Component>();
			for (var t = transform; t != null; t = t.parent) l.AddRange(t.gameObject.Collect(type, false, true));
			return Engine.Typed<Component>(l, type);
		}
		public T[] GetComponentsInParent<T>() { return GetComponentsInParent(typeof(T)).Cast<T>().ToArray(); }

		// children: the object itself first, then its hierarchy depth-first; inactive ones only when asked (the object itself always)
		internal List<Component> Collect(Type type, bool children, bool includeInactive) {
			var l = new List<Component>();
			Walk(this, type, children, includeInactive, l, true);
			return l;
		}
		static void Walk(GameObject g, Type type, bool children, bool inactive, List<Component> l, bool first) {
			if (!first && !inactive && !g.activeSelf) return;
			foreach (var c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
			if (children) foreach (var t in g.transform.children.ToArray()) Walk(t.gameObject, type, true, inactive, l, false);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, Engine.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, Engine.NoArg, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, options); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, Engine.NoArg, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, Engine.NoArg, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) {
			bool any = false;
			for (var t = transform; t != null; t = t.parent) any |= Engine.Send(t.gameObject, methodName, value, SendMessageOptions.DontRequireReceiver);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, Engine.NoArg, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, Engine.NoArg, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool any = Broadcast(this, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		static bool Broadcast(GameObject g, string m, object p) {
			if (!g.activeInHierarchy) return false;
			bool any = Engine.Send(g, m, p, SendMessageOptions.DontRequireReceiver);
			foreach (var t in g.transform.children.ToArray()) any |= Broadcast(t.gameObject, m, p);
			return any;
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.ToArray().Where(g => g.alive && g.tag == tag).ToArray();
		}

		// obsolete shortcuts
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
