// Plain stand-in of the engine API for running the game's scripts outside the engine: colours, rectangles, bounds, rays, matrices and curves.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		/// <summary>
		/// Colours are equal here when the sum of absolute channel differences is below 1e-5, while
		/// Unity requires their Euclidean distance to be below 1e-5. Some near colours that Unity
		/// calls equal therefore differ here.
		/// </summary>
		public static bool operator ==(Color x, Color y) { return Mathf.Abs(x.r - y.r) + Mathf.Abs(x.g - y.g) + Mathf.Abs(x.b - y.b) + Mathf.Abs(x.a - y.a) < 1e-5f; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return "(x:" + Vector2.F(x) + ", y:" + Vector2.F(y) + ", width:" + Vector2.F(width) + ", height:" + Vector2.F(height) + ")"; }
	}

	public struct Bounds {
		Vector3 _center, _extents;
		public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }
		public Vector3 center { get { return _center; } }
		public Vector3 size { get { return _extents * 2f; } }
		public Vector3 min { get { return _center - _extents; } }
		public Vector3 max { get { return _center + _extents; } }
		public void SetMinMax(Vector3 mn, Vector3 mx) { _extents = (mx - mn) * 0.5f; _center = mn + _extents; }
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
		public bool IntersectRay(Ray ray, out float distance) {
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			var mn = min; var mx = max;
			for (int i = 0; i < 3; i++) {
				double o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-9) { if (o < mn[i] || o > mx[i]) { distance = 0; return false; } continue; }
				double t1 = (mn[i] - o) / d, t2 = (mx[i] - o) / d;
				if (t1 > t2) { var t = t1; t1 = t2; t2 = t; }
				tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
			}
			distance = (float)Math.Max(tmin, 0);
			return tmax >= Math.Max(tmin, 0);
		}
		public override string ToString() { return "Center: " + _center + ", Extents: " + _extents; }
	}

	public struct Ray {
		Vector3 _origin, _direction;
		public Ray(Vector3 origin, Vector3 direction) { _origin = origin; _direction = direction.normalized; }
		public Vector3 origin { get { return _origin; } }
		public Vector3 direction { get { return _direction; } }
		public override string ToString() { return "Origin: " + _origin + ", Dir: " + _direction; }
	}

	/// <summary>
	/// Carries no in or out tangents, unlike Unity's Keyframe, so no key here can have a slope.
	/// </summary>
	public struct Keyframe {
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve {
		Keyframe[] _keys;
		public AnimationCurve(params Keyframe[] keys) { _keys = keys ?? new Keyframe[0]; Sort(); }
		void Sort() { Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time)); }
		/// <summary>The value at a time: Hermite between keys with flat tangents, clamped at the ends.</summary>
		public float Evaluate(float time) {
			if (_keys.Length == 0) return 0f;
			if (time <= _keys[0].time) return _keys[0].value;
			var last = _keys[_keys.Length - 1];
			if (time >= last.time) return last.value;
			for (int i = 0; i < _keys.Length - 1; i++) {
				Keyframe a = _keys[i], b = _keys[i + 1];
				if (time > b.time) continue;
				float dt = b.time - a.time;
				if (dt <= 0f) return b.value;
				float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
				return (2 * t3 - 3 * t2 + 1) * a.value + (-2 * t3 + 3 * t2) * b.value;
			}
			return last.value;
		}
	}
}
