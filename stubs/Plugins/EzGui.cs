// Stand-in for the EZ GUI plug-in (sprites, buttons, lists, toggles): only the members the game's scripts call.
using UnityEngine;

/// <summary>
/// A packed sprite of the given width. Hide(true) hides it; IsHidden() tells whether it is hidden.
/// </summary>
public class PackedSprite : MonoBehaviour {
	public float width;
	public Color color = Color.white;
	bool hidden;

	public void Hide(bool tf) {
		hidden = tf;
	}

	public bool IsHidden() {
		return hidden;
	}

	public void SetColor(Color c) {
		color = c;
	}
}

/// <summary>
/// A button: a click invokes methodToInvoke on scriptWithMethodToInvoke after delay seconds.
/// </summary>
public class UIButton : MonoBehaviour {
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;
	public float delay;
	public string Text;
	public object Data;

	/// <summary>
	/// What a tap on the button does (the host calls it).
	/// </summary>
	public void Click() {
		scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
	}
}

/// <summary>
/// A scrolling list of items.
/// </summary>
public class UIScrollList : MonoBehaviour {
}

/// <summary>
/// A button that toggles between states.
/// </summary>
public class UIStateToggleBtn : MonoBehaviour {
}
