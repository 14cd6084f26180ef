// Plain stand-in of the engine API for running the game's scripts outside the engine: immediate GUI and text labels, written to the host log instead of drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		static int owner, callIndex;
		static Dictionary<(int, int), string> lastShown = new Dictionary<(int, int), string>();
		static GUISkin _skin;
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		internal static void BeginCalls(MonoBehaviour mb) { owner = mb.id; callIndex = 0; }
		internal static void Reset() { lastShown.Clear(); _skin = null; color = Color.white; depth = 0; enabled = true; }
		/// <summary>Writes "gui: text" when the text shown by this call (per script and call order in its OnGUI) changed since it last showed.</summary>
		static void Show(string text) {
			var key = (owner, callIndex++);
			if (text == null) return;
			if (lastShown.TryGetValue(key, out var last) && last == text) return;
			lastShown[key] = text;
			Host.Log("gui: " + text);
		}
		static string Name(Texture t) { return t != null ? t.name : null; }
		/// <summary>A click this frame: the mouse (or first finger) was released inside the rectangle (GUI coordinates, origin top-left).</summary>
		static bool Clicked(Rect r) {
			var m = Input.mousePosition;
			return enabled && Input.GetMouseButtonUp(0) && r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		public static void Label(Rect position, string text) { Show(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
		public static void Label(Rect position, Texture image) { Show(Name(image)); }
		public static void Box(Rect position, string text) { Show(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Show(text); }
		public static bool Button(Rect position, string text) { Show(text); return Clicked(position); }
		public static bool Button(Rect position, string text, GUIStyle style) { Show(text); return Clicked(position); }
		public static bool Button(Rect position, Texture image) { Show(Name(image)); return Clicked(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { Show(Name(image)); return Clicked(position); }
		public static void DrawTexture(Rect position, Texture image) { Show(Name(image)); }
	}

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			hover = new GUIStyleState { background = other.hover.background, textColor = other.hover.textColor };
			active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
		}
	}

	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label" };
	}

	/// <summary>A screen text; setting a new text writes "text: object name: text" to the host log.</summary>
	public class GUIText : Behaviour {
		string _text = "";
		public string text {
			get { return _text; }
			set { if (value != _text && gameObject.inScene) Host.Log("text: " + gameObject.name + ": " + value); _text = value; }
		}
		public int fontSize { get; set; }
		public Material material { get; set; } = new Material((Shader)null);
		public Color color { get; set; } = Color.white;
		public TextAnchor anchor { get; set; }
	}
	/// <summary>A text in the world; setting a new text writes "text: object name: text" to the host log.</summary>
	public class TextMesh : Component {
		string _text = "";
		public string text {
			get { return _text; }
			set { if (value != _text && gameObject.inScene) Host.Log("text: " + gameObject.name + ": " + value); _text = value; }
		}
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public Color color { get; set; } = Color.white;
	}
}
