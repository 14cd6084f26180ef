// Plain stand-in of the engine API for running the game's scripts outside the engine: renderers, materials, meshes, textures, cameras, lights and particles hold data; nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material((Shader)null);
		/// <summary>World bounds: the mesh's bounds (or a unit cube) scaled and placed by the transform.</summary>
		public virtual Bounds bounds {
			get {
				var mf = GetComponent<MeshFilter>();
				var lb = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return new Bounds(transform.TransformPoint(lb.center), Collider.Abs(Vector3.Scale(transform.lossyScale, lb.size)));
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }

	public class Shader : Object { }
	public class Material : Object {
		/// <summary>
		/// The shader argument is dropped, and Material has no shader property, unlike Unity, which
		/// keeps the shader.
		/// </summary>
		public Material(Shader shader) { }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object {
		public virtual int width { get; set; } = 64;
		public virtual int height { get; set; } = 64;
	}
	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Mesh : Object {
		Vector3[] _vertices = new Vector3[0], _normals = new Vector3[0];
		Color[] _colors = new Color[0];
		int[] _triangles = new int[0];
		public Mesh() { }
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = (Vector3[])value.Clone(); } }
		/// <summary>
		/// Normals and colors can only be written here, while Unity's Mesh also returns them.
		/// </summary>
		public Vector3[] normals { set { _normals = (Vector3[])value.Clone(); } }
		public Color[] colors { set { _colors = (Color[])value.Clone(); } }
		/// <summary>
		/// Assigning triangles leaves bounds unchanged here, while Unity recalculates them; call
		/// RecalculateBounds instead.
		/// </summary>
		public int[] triangles { get { return (int[])_triangles.Clone(); } set { _triangles = (int[])value.Clone(); } }
		public Bounds bounds { get; set; }
		public void RecalculateBounds() {
			if (_vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(_vertices[0], Vector3.zero);
			foreach (var v in _vertices) b.Encapsulate(v);
			bounds = b;
		}
	}
	public class MeshFilter : Component {
		Mesh _mesh;
		/// <summary>The mesh; a new empty one is made on the first read when there is none.</summary>
		public Mesh mesh { get { if (_mesh == null) _mesh = new Mesh { name = gameObject.name }; return _mesh; } set { _mesh = value; } }
		public Mesh sharedMesh { get { return _mesh; } }
	}

	public class Camera : Behaviour {
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// <summary>
		/// The field of view is fixed at Unity's default of 60 with no setter, so the perspective
		/// conversions below always use 60 degrees.
		/// </summary>
		public float fieldOfView { get; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		/// <summary>The camera covers the whole screen.</summary>
		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		/// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
		public static Camera main {
			get {
				var all = Engine.components.OfType<Camera>().Where(c => !c.destroyed && c.enabled && c.gameObject.alive).ToArray();
				// Unity returns null when no enabled camera is tagged MainCamera; here any enabled
				// camera is returned instead.
				return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault();
			}
		}

		float HalfHeight(float z) { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * z; }
		Vector3 Local(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }
		public Vector3 WorldToViewportPoint(Vector3 p) {
			var l = Local(p);
			float h = HalfHeight(l.z);
			if (h == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / (h * aspect * 2f) + 0.5f, l.y / (h * 2f) + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float h = HalfHeight(v.z);
			var l = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ViewportPointToRay(Vector3 v) {
			var o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
	}

	public class Light : Behaviour { }
	public class Projector : Behaviour {
		public float orthographicSize { get; set; } = 10f;
		public float farClipPlane { get; set; } = 100f;
	}

	/// <summary>The legacy particle emitter: emission settings and a particle count; Emit adds particles that live minEnergy..maxEnergy seconds.</summary>
	public class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; } = 50f;
		public Vector3 localVelocity { get; set; }
		internal int count;
		public int particleCount { get { return count; } }
		public void Emit() { count += (int)Random.Range(minEmission, maxEmission); }
	}

}
