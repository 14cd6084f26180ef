// Plain stand-in of the engine API for running the game's scripts outside the engine: bodies that integrate their velocity, collider data, contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Physics {
		public const int DefaultRaycastLayers = ~4;
		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		internal static void Simulate(float dt) {
			foreach (var c in Engine.components.ToArray()) {
				if (c.destroyed || !c.gameObject.alive) continue;
				if (c is Rigidbody rb) rb.Integrate(dt);
				else if (c is Rigidbody2D rb2) rb2.Integrate(dt);
			}
		}

		/// <summary>Casts against the axis-aligned bounds of enabled 3D colliders (no physics engine: boxes, spheres, capsules, meshes by bounds).</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			var hits = new List<RaycastHit>();
			foreach (var c in Engine.components.ToArray()) {
				if (!(c is Collider col) || c.destroyed || !col.enabled || !c.gameObject.alive || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (col.bounds.IntersectRay(ray, out d) && d <= distance)
					hits.Add(new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d), normal = -ray.direction });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return RaycastAll(new Ray(origin, direction), distance, layerMask);
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			var h = RaycastAll(ray, distance, layerMask);
			hitInfo = h.Length > 0 ? h[0] : new RaycastHit();
			return h.Length > 0;
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			RaycastHit h; return Raycast(new Ray(origin, direction), out h, distance, layerMask);
		}
	}

	public static class Physics2D {
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
	}

	public struct RaycastHit {
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value { get; set; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName) is int i && i >= 0 && layerName != "" ? i : -1; }
	}


	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float maxAngularVelocity { get; set; } = 7f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		bool sleeping;
		Vector3 accel, angAccel;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode) {
			sleeping = false;
			switch (mode) {
				case ForceMode.Force: accel += force / mass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) {
			sleeping = false;
			switch (mode) {
				case ForceMode.Force: angAccel += torque / mass; break;
				case ForceMode.Acceleration: angAccel += torque; break;
				case ForceMode.Impulse: angularVelocity += torque / mass; break;
				case ForceMode.VelocityChange: angularVelocity += torque; break;
			}
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
			var dir = position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
			float dist = (position - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce(dir.normalized * explosionForce * falloff, mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		internal void Integrate(float dt) {
			if (isKinematic || sleeping) { accel = angAccel = Vector3.zero; return; }
			var v = velocity + (accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			v *= Mathf.Clamp01(1f - drag * dt);
			velocity = v;
			var w = (angularVelocity + angAccel * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			if (freezeRotation) w = Vector3.zero;
			if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
			angularVelocity = w;
			accel = angAccel = Vector3.zero;
			transform.position += v * dt;
			if (w.sqrMagnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second.</summary>
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float inertia { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool fixedAngle { get; set; }
		public bool freezeRotation { get { return fixedAngle; } set { fixedAngle = value; } }
		public bool simulated { get; set; } = true;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public float rotation { get { return transform.eulerAngles.z; } set { var e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); } }
		bool sleeping;
		Vector2 accel;
		float angAccel;

		public void AddForce(Vector2 force) { sleeping = false; accel += force / mass; }
		public void AddTorque(float torque) { sleeping = false; angAccel += torque / inertia * Mathf.Rad2Deg; }
		public void MovePosition(Vector2 p) { position = p; }
		public void MoveRotation(float angle) { rotation = angle; }
		public void Sleep() { sleeping = true; velocity = Vector2.zero; angularVelocity = 0; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		internal void Integrate(float dt) {
			if (isKinematic || sleeping || !simulated) { accel = Vector2.zero; angAccel = 0; return; }
			var v = velocity + (accel + Physics2D.gravity * gravityScale) * dt;
			velocity = v * Mathf.Clamp01(1f - drag * dt);
			angularVelocity = fixedAngle ? 0f : (angularVelocity + angAccel * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			accel = Vector2.zero; angAccel = 0;
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0f) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			float d;
			bool hit = bounds.IntersectRay(ray, out d) && d <= maxDistance;
			hitInfo = hit ? new RaycastHit { collider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction } : new RaycastHit();
			return hit;
		}
	}
	public class BoxCollider : Collider {
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}
	public class SphereCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds {
			get { var s = Abs(transform.lossyScale); float r = radius * Math.Max(s.x, Math.Max(s.y, s.z)); return new Bounds(transform.TransformPoint(center), Vector3.one * 2f * r); }
		}
	}
	public class CapsuleCollider : Collider {
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		public override Bounds bounds {
			get {
				var size = Vector3.one * 2f * radius;
				size[direction] = Math.Max(height, 2f * radius);
				return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size)));
			}
		}
	}
	public class MeshCollider : Collider {
		public Mesh sharedMesh { get; set; }
		public override Bounds bounds {
			get {
				if (sharedMesh == null) return base.bounds;
				var b = sharedMesh.bounds;
				return new Bounds(transform.TransformPoint(b.center), Abs(Vector3.Scale(transform.lossyScale, b.size)));
			}
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
		public Vector2 center { get { return offset; } set { offset = value; } }
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Collider.Abs(transform.lossyScale)); } }
	}
	public class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Collider.Abs(Vector3.Scale(transform.lossyScale, new Vector3(size.x, size.y, 0)))); } }
	}
	public class CircleCollider2D : Collider2D {
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds { get { var s = Collider.Abs(transform.lossyScale); float r = radius * Math.Max(s.x, s.y); return new Bounds(transform.TransformPoint(offset), new Vector3(2 * r, 2 * r, 0)); } }
	}
	public class PolygonCollider2D : Collider2D {
		List<Vector2[]> paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
		public Vector2[] points { get { return (Vector2[])paths[0].Clone(); } set { paths = new List<Vector2[]> { (Vector2[])value.Clone() }; } }
		public int pathCount { get { return paths.Count; } set { while (paths.Count < value) paths.Add(new Vector2[0]); while (paths.Count > value) paths.RemoveAt(paths.Count - 1); } }
		public Vector2[] GetPath(int index) { return (Vector2[])paths[index].Clone(); }
		public void SetPath(int index, Vector2[] points) { pathCount = Math.Max(pathCount, index + 1); paths[index] = (Vector2[])points.Clone(); }
		internal override void OnCloned(Component source) { paths = paths.Select(p => (Vector2[])p.Clone()).ToList(); }
		public override Bounds bounds {
			get {
				var all = paths.SelectMany(p => p).Select(p => transform.TransformPoint(p + offset)).ToArray();
				if (all.Length == 0) return new Bounds(transform.position, Vector3.zero);
				var b = new Bounds(all[0], Vector3.zero);
				foreach (var p in all) b.Encapsulate(p);
				return b;
			}
		}
	}

	public struct ContactPoint {
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}
	public class Collision {
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public Collider collider { get; set; }
		public Rigidbody rigidbody { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
	}
}
