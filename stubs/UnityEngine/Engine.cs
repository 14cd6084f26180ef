// Plain stand-in of the engine API for running the game's scripts outside the engine: the object registry, messages and the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static readonly object NoArg = new object();
		internal static GameObject pendingOwner;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> sceneOrder = new List<string>();
		internal static int building;

		internal class PendingInvoke {
			public MonoBehaviour owner; public string name; public double at; public float rate; public bool repeat; public int frame; public bool cancelled;
		}

		// ---- components and their life ----
		internal static Component CreateComponent(GameObject g, Type t) {
			var prev = pendingOwner;
			pendingOwner = g;
			Component c;
			try { c = (Component)Activator.CreateInstance(t, true); }
			finally { pendingOwner = prev; }
			g.components.Add(c);
			components.Add(c);
			return c;
		}

		internal static Component AddComponent(GameObject g, Type t) {
			var c = CreateComponent(g, t);
			if (building == 0 && g.alive) Wake(c);
			return c;
		}

		internal static void Wake(Component c) {
			if (c.destroyed) return;
			if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
			if (c is Behaviour b && b._enabled && !c.enableSent && !c.destroyed && c.gameObject.alive) { c.enableSent = true; Message(c, "OnEnable"); }
		}
		internal static void WakeTree(GameObject g) {
			foreach (var c in g.components.ToArray()) { if (!g.alive) return; Wake(c); }
			foreach (var t in g.transform.children.ToArray()) if (t.gameObject.alive) WakeTree(t.gameObject);
		}
		internal static void WakeAll() {
			foreach (var g in objects.ToArray()) if (g.alive) foreach (var c in g.components.ToArray()) if (g.alive) Wake(c);
		}
		static void SleepTree(GameObject g) {
			foreach (var c in g.components.ToArray()) if (c.enableSent) { c.enableSent = false; Message(c, "OnDisable"); }
			foreach (var co in coroutines) if (co.owner != null && co.owner.gameObject == g) co.done = true;
			foreach (var t in g.transform.children.ToArray()) SleepTree(t.gameObject);
		}
		internal static void AliveChanged(GameObject g, bool was) {
			bool now = g.alive;
			if (was == now) return;
			if (now) { if (building == 0) WakeTree(g); }
			else SleepTree(g);
		}
		internal static void EnabledChanged(Behaviour b) {
			if (!b.awoken || !b.gameObject.alive) return;
			if (b._enabled && !b.enableSent) { b.enableSent = true; Message(b, "OnEnable"); }
			else if (!b._enabled && b.enableSent) { b.enableSent = false; Message(b, "OnDisable"); }
		}

		internal static void DestroyNow(Object o) {
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject g) {
				DestroyTree(g);
				// Destroying a Transform here destroys its whole game object, unlike Unity, which
				// refuses to destroy a Transform component and logs an error.
				if (g.transform._parent != null) g.transform._parent.children.Remove(g.transform);
			} else if (o is Transform tr) {
				DestroyNow(tr.gameObject);
			} else if (o is Component c) {
				if (c.enableSent) { c.enableSent = false; Message(c, "OnDisable"); }
				if (c.awoken) Message(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			} else o.destroyed = true;
		}
		static void DestroyTree(GameObject g) {
			if (g.destroyed) return;
			foreach (var c in g.components.ToArray()) if (c.enableSent) { c.enableSent = false; Message(c, "OnDisable"); }
			foreach (var c in g.components.ToArray()) { if (c.awoken) Message(c, "OnDestroy"); c.destroyed = true; }
			foreach (var t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
			g.destroyed = true;
		}
		internal static void DestroyAll() {
			foreach (var g in objects.ToArray())
				if (!g.destroyed && g.transform._parent == null && !g.kept && !g.isPrefabRoot) DestroyNow(g);
			Compact();
		}
		static void ProcessDestroyQueue() {
			for (int guard = 0; guard < 100; guard++) {
				double now = Time.timeD + 1e-5;
				var due = destroyQueue.Where(p => p.Value <= now).ToList();
				if (due.Count == 0) return;
				destroyQueue.RemoveAll(p => p.Value <= now);
				foreach (var p in due) DestroyNow(p.Key);
			}
		}
		internal static void Compact() {
			objects.RemoveAll(g => g.destroyed);
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done);
			invokes.RemoveAll(i => i.cancelled);
		}

		// ---- lookup ----
		internal static GameObject Find(string name) {
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			var parts = name.Split('/').Where(p => p.Length > 0).ToArray();
			if (parts.Length == 0) return null;
			string rest = string.Join("/", parts.Skip(1));
			foreach (var g in objects) {
				if (!g.alive || g.name != parts[0] || (rooted && g.transform.parent != null)) continue;
				if (parts.Length == 1) return g;
				var t = g.transform.Find(rest);
				if (t != null && t.gameObject.alive) return t.gameObject;
			}
			return null;
		}
		static Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name) {
			if (typeCache.TryGetValue(name, out var t)) return t;
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				t = types.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			if (t != null) typeCache[name] = t;
			return t;
		}
		internal static bool IsTypeNamed(Type t, string name) {
			for (; t != null && t != typeof(Component); t = t.BaseType) if (t.Name == name || t.FullName == name) return true;
			return false;
		}

		// ---- messages ----
		static Dictionary<(Type, string, bool), MethodInfo> methodCache = new Dictionary<(Type, string, bool), MethodInfo>();
		/// <summary>A method by name on the type or any base type, private ones too; prefers the given parameter count.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool withArg) {
			var key = (type, name, withArg);
			if (methodCache.TryGetValue(key, out var m)) return m;
			var all = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethodDefinition));
			int want = withArg ? 1 : 0;
			m = all.FirstOrDefault(x => x.GetParameters().Length == want) ?? all.FirstOrDefault(x => x.GetParameters().Length <= 1);
			methodCache[key] = m;
			return m;
		}
		internal static object CallMethod(object target, MethodInfo m, object arg) {
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length > 0) {
				args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++) {
					var pt = ps[i].ParameterType;
					if (i == 0 && arg != NoArg) args[i] = arg;
					else args[i] = ps[i].HasDefaultValue ? ps[i].DefaultValue : (pt.IsValueType ? Activator.CreateInstance(pt) : null);
				}
			}
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}
		internal static void Report(Exception e) {
			string at = (e.StackTrace ?? "").Split('\n').Select(s => s.Trim()).FirstOrDefault(s => s.Length > 0) ?? "";
			Host.Log("error: " + e.GetType().Name + ": " + e.Message + " " + at);
			if (Host.echo) Console.Error.WriteLine(e);
		}
		/// <summary>Calls a message method on a script (if it has one); a returned IEnumerator runs as a coroutine.</summary>
		internal static bool Message(Component c, string name, object arg = null, bool withArg = false) {
			if (!(c is MonoBehaviour mb)) return false;
			var m = FindMethod(c.GetType(), name, withArg);
			if (m == null) return false;
			var r = CallMethod(c, m, withArg ? arg : NoArg);
			if (r is IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
			return true;
		}
		internal static bool Send(GameObject g, string name, object arg, SendMessageOptions options) {
			bool found = false;
			if (!g.destroyed && g.activeInHierarchy)
				foreach (var c in g.components.ToArray())
					if (!c.destroyed) found |= Message(c, name, arg, arg != NoArg);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}
		internal static void SendAll(GameObject g, string name, object arg) {
			if (g == null) return;
			foreach (var c in g.components.ToArray()) if (!c.destroyed) Message(c, name, arg, true);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine { owner = owner, root = routine };
			if (routine == null) { co.done = true; return co; }
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co) {
			while (!co.done) {
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (co.done) return;
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
				co.wait = y;
				co.waitFrame = Time.frameCount;
				if (y is WaitForSeconds w) co.waitUntil = Time.timeD + w.seconds;
				return;
			}
		}
		static bool Ready(Coroutine co) {
			var w = co.wait;
			if (Time.frameCount <= co.waitFrame) return false;
			if (w is WaitForSeconds) return Time.timeD + 1e-5 >= co.waitUntil;
			if (w is Coroutine c) return c.done;
			// Any other yield, including WaitForFixedUpdate and WaitForEndOfFrame, resumes in the
			// next frame after Update here, unlike Unity, which resumes those after the fixed step
			// or at the frame's end.
			return true;
		}
		static void TickCoroutines() {
			foreach (var co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (Ready(co)) Advance(co);
			}
		}

		static void RunInvokes() {
			foreach (var inv in invokes.ToArray()) {
				if (inv.cancelled) continue;
				if (inv.owner.destroyed) { inv.cancelled = true; continue; }
				if (Time.frameCount <= inv.frame || Time.timeD + 1e-5 < inv.at) continue;
				if (inv.repeat) inv.at += Math.Max(inv.rate, 0f); else inv.cancelled = true;
				var m = FindMethod(inv.owner.GetType(), inv.name, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.name + " couldn't be called.");
				else CallMethod(inv.owner, m, NoArg);
			}
		}

		// ---- the loop ----
		static void ForEach(string message) {
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && mb.started && mb._enabled && !mb.destroyed && mb.gameObject.alive) {
					if (message == "OnGUI") GUI.BeginCalls(mb);
					Message(mb, message);
				}
		}
		static void RunStarts() {
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb._enabled && !mb.destroyed && mb.gameObject.alive) {
					mb.started = true;
					Message(mb, "Start");
				}
		}
		internal static void Step() {
			Input.BeginFrame();
			Time.Advance(Host.frameDeltaTime);
			RunStarts();
			// The fixed loop runs as many steps as the elapsed time holds, with no cap like
			// Unity's Time.maximumDeltaTime.
			while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6) {
				Time.fixedTimeD += Time.fixedDeltaTime;
				Time.inFixed = true;
				ForEach("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			RunStarts();
			ForEach("Update");
			RunInvokes();
			TickCoroutines();
			Animation.AdvanceAll(Time.deltaTime);
			Host.RaiseFrame();
			ForEach("LateUpdate");
			// OnGUI is called once per frame here, unlike Unity, which calls it for each GUI
			// event, at least once for layout and once for repaint.
			ForEach("OnGUI");
			ProcessDestroyQueue();
			Compact();
		}

		// ---- scenes ----
		internal static string loadedLevelName = "";
		internal static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			DestroyAll();
			destroyQueue.RemoveAll(p => p.Key.destroyed);
			loadedLevelName = name;
			Time.levelLoadTime = Time.timeD;
			RunBuild(build);
			int index = sceneOrder.IndexOf(name);
			foreach (var g in objects.ToArray()) if (g.alive && g.kept) Send(g, "OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}
		internal static void RunBuild(Action build) {
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) WakeAll();
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var clone = CopyTree(src, map);
			clone.name = src.name + "(Clone)";
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)kv.Value, map);
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) ((Component)kv.Value).OnCloned(sc);
			var ct = clone.transform;
			ct.lp = src.transform.position; ct.lr = src.transform.rotation;
			if (pos.HasValue) { ct.lp = pos.Value; ct.lr = rot.Value; }
			if (building == 0 && clone.alive) WakeTree(clone);
			return original is Component oc ? (Object)map[oc] : clone;
		}
		static GameObject CopyTree(GameObject s, Dictionary<object, object> map) {
			var g = new GameObject(s.name) { layer = s.layer, tag = s.tag };
			g.activeSelfField = s.activeSelfField;
			map[s] = g;
			map[s.transform] = g.transform;
			g.transform.lp = s.transform.lp; g.transform.lr = s.transform.lr; g.transform.ls = s.transform.ls;
			foreach (var c in s.components.ToArray())
				if (!(c is Transform) && !c.destroyed) map[c] = CreateComponent(g, c.GetType());
			foreach (var t in s.transform.children.ToArray()) {
				if (t.destroyed) continue;
				var cg = CopyTree(t.gameObject, map);
				cg.transform._parent = g.transform;
				g.transform.children.Add(cg.transform);
			}
			return g;
		}
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map) {
			// Every instance field is copied, private and NonSerialized ones too, unlike Unity's
			// Instantiate, which copies only serialized fields and leaves the rest as the
			// constructor and field initializers set them.
			for (var t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}
		static readonly Type[] copiedCollections = { typeof(List<>), typeof(Dictionary<,>), typeof(HashSet<>) };
		internal static object Remap(object v, Dictionary<object, object> map) {
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
			var vt = v.GetType();
			if (v is Array arr) {
				var copy = (Array)arr.Clone();
				if (arr.Rank == 1 && !vt.GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			// Dictionaries and hash sets are copied to the clone here, though Unity does not
			// serialize them, so its clones do not get their contents.
			if (vt.IsGenericType && copiedCollections.Contains(vt.GetGenericTypeDefinition())) {
				if (v is IList list) {
					var nl = (IList)Activator.CreateInstance(vt);
					foreach (var e in list) nl.Add(Remap(e, map));
					return nl;
				}
				try { return Activator.CreateInstance(vt, v); } catch { return v; }
			}
			// a plain serializable class is copied with the component, as the engine serializes it
			if (vt.IsClass && vt.IsSerializable && vt != typeof(string) && !(v is Delegate)) {
				var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
				foreach (var f in vt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, Remap(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
