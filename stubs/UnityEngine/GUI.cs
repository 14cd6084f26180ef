// Plain stand-in of the engine API for running the game's scripts outside the engine: immediate GUI and text labels, written to the host log instead of drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		static int owner, callIndex;
		static Dictionary<(int, int), string> lastShown = new Dictionary<(int, int), string>();

		internal static void BeginCalls(MonoBehaviour mb) { owner = mb.id; callIndex = 0; }
		internal static void Reset() { lastShown.Clear(); }
		/// <summary>Writes "gui: text" when the text shown by this call (per script and call order in its OnGUI) changed since it last showed.</summary>
		static void Show(string text) {
			var key = (owner, callIndex++);
			if (text == null) return;
			if (lastShown.TryGetValue(key, out var last) && last == text) return;
			lastShown[key] = text;
			Host.Log("gui: " + text);
		}
		static string Name(Texture t) { return t != null ? t.name : null; }

		public static void Label(Rect position, string text) { Show(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
		public static void DrawTexture(Rect position, Texture image) { Show(Name(image)); }
	}

	[Serializable]
	public class GUIStyle {
		public TextAnchor alignment;
		public GUIStyle() { }
	}

	public class GUISkin : Object { }

	/// <summary>A screen text; setting a new text writes "text: object name: text" to the host log.</summary>
	public class GUIText : Behaviour {
		string _text = "";
		public string text {
			get { return _text; }
			set { if (value != _text && gameObject.inScene) Host.Log("text: " + gameObject.name + ": " + value); _text = value; }
		}
	}
	/// <summary>A text in the world; setting a new text writes "text: object name: text" to the host log.</summary>
	public class TextMesh : Component {
		string _text = "";
		public string text {
			set { if (value != _text && gameObject.inScene) Host.Log("text: " + gameObject.name + ": " + value); _text = value; }
		}
	}
}
