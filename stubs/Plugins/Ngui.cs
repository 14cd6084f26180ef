// Stand-in for the NGUI plug-in (label, camera, button message): only the members the game's scripts call.
using UnityEngine;

/// <summary>
/// A text label. Setting the text logs "label: name: text", as the player would read it.
/// </summary>
public class UILabel : MonoBehaviour {
	string _text = "";

	public string text {
		get { return _text; }
		set { _text = value; Host.Log("label: " + gameObject.name + ": " + value); }
	}
}

/// <summary>
/// The UI camera; lastHit is what the last touch hit (the host sets it before a click).
/// </summary>
public class UICamera : MonoBehaviour {
	public static RaycastHit lastHit;
}

/// <summary>
/// On a click, sends functionName to target with this button's GameObject.
/// </summary>
public class UIButtonMessage : MonoBehaviour {
	public GameObject target;
	public string functionName;

	/// <summary>
	/// What a tap on the button does (the host calls it).
	/// </summary>
	public void OnClick() {
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
