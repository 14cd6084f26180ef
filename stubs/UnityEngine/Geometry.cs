// Plain stand-in of the engine API for running the game's scripts outside the engine: colours, rectangles, bounds, rays, matrices and curves.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public float this[int i] {
			get { return i == 0 ? r : i == 1 ? g : i == 2 ? b : a; }
			set { if (i == 0) r = value; else if (i == 1) g = value; else if (i == 2) b = value; else a = value; }
		}
		public static Color Lerp(Color x, Color y, float t) { t = Mathf.Clamp01(t); return x + (y - x) * t; }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public static Color operator *(Color x, Color y) { return new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a); }
		public static Color operator *(Color x, float d) { return new Color(x.r * d, x.g * d, x.b * d, x.a * d); }
		public static Color operator *(float d, Color x) { return x * d; }
		public static Color operator /(Color x, float d) { return new Color(x.r / d, x.g / d, x.b / d, x.a / d); }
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
		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }
		public float xMin { get { return x; } set { float xm = xMax; x = value; width = xm - x; } }
		public float yMin { get { return y; } set { float ym = yMax; y = value; height = ym - y; } }
		public float xMax { get { return x + width; } set { width = value - x; } }
		public float yMax { get { return y + height; } set { height = value - y; } }
		public float left { get { return x; } }
		public float top { get { return y; } }
		public float right { get { return x + width; } }
		public float bottom { get { return y + height; } }
		public Vector2 position { get { return new Vector2(x, y); } set { x = value.x; y = value.y; } }
		public Vector2 size { get { return new Vector2(width, height); } set { width = value.x; height = value.y; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } set { x = value.x - width / 2f; y = value.y - height / 2f; } }
		public Vector2 min { get { return new Vector2(xMin, yMin); } }
		public Vector2 max { get { return new Vector2(xMax, yMax); } }
		public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public bool Contains(Vector3 p) { return Contains((Vector2)p); }
		public void Set(float nx, float ny, float w, float h) { x = nx; y = ny; width = w; height = h; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect r && this == r; }
		public override int GetHashCode() { return x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1); }
		public override string ToString() { return "(x:" + Vector2.F(x) + ", y:" + Vector2.F(y) + ", width:" + Vector2.F(width) + ", height:" + Vector2.F(height) + ")"; }
	}

	public struct Bounds {
		Vector3 _center, _extents;
		public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }
		public Vector3 center { get { return _center; } set { _center = value; } }
		public Vector3 size { get { return _extents * 2f; } set { _extents = value * 0.5f; } }
		public Vector3 extents { get { return _extents; } set { _extents = value; } }
		public Vector3 min { get { return _center - _extents; } set { SetMinMax(value, max); } }
		public Vector3 max { get { return _center + _extents; } set { SetMinMax(min, value); } }
		public void SetMinMax(Vector3 mn, Vector3 mx) { _extents = (mx - mn) * 0.5f; _center = mn + _extents; }
		public bool Contains(Vector3 p) {
			var a = min; var b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}
		public void Encapsulate(Vector3 p) { SetMinMax(Vector3.Min(min, p), Vector3.Max(max, p)); }
		public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
		public bool IntersectRay(Ray ray) { float d; return IntersectRay(ray, out d); }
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
		public Vector3 origin { get { return _origin; } set { _origin = value; } }
		public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
		public Vector3 GetPoint(float distance) { return _origin + _direction * distance; }
		public override string ToString() { return "Origin: " + _origin + ", Dir: " + _direction; }
	}




	public struct Keyframe {
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve {
		Keyframe[] _keys;
		public AnimationCurve(params Keyframe[] keys) { _keys = keys ?? new Keyframe[0]; Sort(); }
		public AnimationCurve() : this(new Keyframe[0]) { }
		public Keyframe[] keys { get { return (Keyframe[])_keys.Clone(); } set { _keys = (Keyframe[])value.Clone(); Sort(); } }
		public int length { get { return _keys.Length; } }
		public Keyframe this[int i] { get { return _keys[i]; } }
		void Sort() { Array.Sort(_keys, (a, b) => a.time.CompareTo(b.time)); }
		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
		public int AddKey(Keyframe k) {
			var l = new System.Collections.Generic.List<Keyframe>(_keys) { k };
			_keys = l.ToArray(); Sort();
			return Array.IndexOf(_keys, k);
		}
		/// <summary>The value at a time: Hermite between keys using their tangents, clamped at the ends.</summary>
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
				if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
				return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
			}
			return last.value;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			float s = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, s), new Keyframe(timeEnd, valueEnd, s, 0));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, 0), new Keyframe(timeEnd, valueEnd, 0, 0));
		}
		public static AnimationCurve Constant(float timeStart, float timeEnd, float value) {
			return new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
		}
	}
}
