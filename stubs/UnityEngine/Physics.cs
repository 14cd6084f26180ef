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
					hits.Add(new RaycastHit { collider = col, distance = d });
			}
			// Hits come back sorted by distance, nearest first, unlike Unity's RaycastAll, whose
			// order is undefined; Raycast below depends on this to return the nearest hit.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			var h = RaycastAll(ray, distance, layerMask);
			hitInfo = h.Length > 0 ? h[0] : new RaycastHit();
			return h.Length > 0;
		}
	}

	public static class Physics2D {
		public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
	}

	public struct RaycastHit {
		public Collider collider { get; set; }
		public float distance { get; set; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		/// <summary>
		/// Mass is fixed at 1 with no setter, unlike Unity, where it can be set; angularDrag and
		/// maxAngularVelocity are also read-only here, at Unity's default values.
		/// </summary>
		public float mass { get; } = 1f;
		public float angularDrag { get; } = 0.05f;
		public float maxAngularVelocity { get; } = 7f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public Vector3 position { get { return transform.position; } }
		Vector3 accel;

		public void AddForce(Vector3 force, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: accel += force / mass; break;
				case ForceMode.Acceleration: accel += force; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) {
			var dir = position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
			float dist = (position - explosionPosition).magnitude;
			if (explosionRadius > 0f && dist > explosionRadius) return;
			float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
			AddForce(dir.normalized * explosionForce * falloff, mode);
		}
		/// <summary>A body never sleeps here.</summary>
		public void WakeUp() { }
		public bool IsSleeping() { return false; }

		internal void Integrate(float dt) {
			if (isKinematic) { accel = Vector3.zero; return; }
			var v = velocity + (accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			velocity = v;
			var w = angularVelocity * Mathf.Clamp01(1f - angularDrag * dt);
			if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
			angularVelocity = w;
			accel = Vector3.zero;
			transform.position += v * dt;
			if (w.sqrMagnitude > 0f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		/// <summary>Degrees per second.</summary>
		public float angularVelocity { get; set; }
		public float mass { get; } = 1f;
		public float inertia { get; set; } = 1f;
		public float angularDrag { get; } = 0.05f;
		public float gravityScale { get; set; } = 1f;
		Vector2 accel;
		float angAccel;

		/// <summary>
		/// There is no ForceMode2D argument, so every call adds force / mass to the acceleration,
		/// unlike Unity, which also takes impulses.
		/// </summary>
		public void AddForce(Vector2 force) { accel += force / mass; }
		public void AddTorque(float torque) { angAccel += torque / inertia * Mathf.Rad2Deg; }

		internal void Integrate(float dt) {
			velocity = velocity + (accel + Physics2D.gravity * gravityScale) * dt;
			angularVelocity = (angularVelocity + angAccel * dt) * Mathf.Clamp01(1f - angularDrag * dt);
			accel = Vector2.zero; angAccel = 0;
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0f) transform.Rotate(0, 0, angularVelocity * dt, Space.World);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}
	public class BoxCollider : Collider {
		public Vector3 center { get; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(transform.lossyScale, size))); } }
	}
	public class SphereCollider : Collider {
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds {
			get { var s = Abs(transform.lossyScale); float r = radius * Math.Max(s.x, Math.Max(s.y, s.z)); return new Bounds(transform.position, Vector3.one * 2f * r); }
		}
	}
	public class CapsuleCollider : Collider {
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		public override Bounds bounds {
			get {
				var size = Vector3.one * 2f * radius;
				size[direction] = Math.Max(height, 2f * radius);
				return new Bounds(transform.position, Abs(Vector3.Scale(transform.lossyScale, size)));
			}
		}
	}
	/// <summary>
	/// A mesh collider's bounds are the base unit box scaled by the transform, not the mesh's
	/// bounds as in Unity.
	/// </summary>
	public class MeshCollider : Collider { }

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
	}
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }
	public class PolygonCollider2D : Collider2D { }

	public struct ContactPoint {
		public Vector3 point { get; set; }
	}
	public class Collision {
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
	}
	public class Collision2D {
		public GameObject gameObject { get; set; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
	}
}
