// Stand-in for the 2D Toolkit plug-in: only the members the game's scripts call.
using UnityEngine;

/// <summary>
/// A sprite of a sprite collection; spriteId picks the frame shown.
/// </summary>
public class tk2dSprite : MonoBehaviour {
	public int spriteId;
}

/// <summary>
/// A text mesh. Setting the text logs "label: name: text", as the player would read it.
/// </summary>
public class tk2dTextMesh : MonoBehaviour {
	string _text = "";
	public Color color = Color.white;

	public string text {
		get { return _text; }
		set { _text = value; Host.Log("label: " + gameObject.name + ": " + value); }
	}
}

/// <summary>
/// A UI item (the HUD root); only fetched and stored.
/// </summary>
public class tk2dUIItem : MonoBehaviour {
}

/// <summary>
/// A tween runner; its instances are only stored.
/// </summary>
public class tk2dTweenManager {
	public static tk2dTweenManager CreateInstance() {
		return new tk2dTweenManager();
	}
}

/// <summary>
/// The screen's resolution factor against the reference resolution: (1,1) at the reference.
/// </summary>
public class tk2dViewportManager {
	public static float referenceWidth = 480f;
	public static float referenceHeight = 320f;

	public static Vector2 GetMultResCoef() {
		return new Vector2(Screen.width / referenceWidth, Screen.height / referenceHeight);
	}
}
