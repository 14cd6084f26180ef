// Plain stand-in of the engine API for running the game's scripts outside the engine: components and behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject _gameObject;
		internal bool awoken, enableSent, started;

		public Component() { _gameObject = Engine.pendingOwner; }

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }
		public bool CompareTag(string t) { return _gameObject.tag == t; }

		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return _gameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return _gameObject.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }
		public Component[] GetComponentsInParent(Type type) { return _gameObject.GetComponentsInParent(type); }
		public T[] GetComponentsInParent<T>() { return _gameObject.GetComponentsInParent<T>(); }

		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { _gameObject.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { _gameObject.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage(string methodName) { _gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { _gameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, parameter, options); }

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

		// called on the copy after Instantiate copied the fields (for components holding private collections)
		internal virtual void OnCloned(Component source) { }
	}

	public class Behaviour : Component {
		internal bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}
}
