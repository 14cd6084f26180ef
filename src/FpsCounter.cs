using UnityEngine;

/// <summary>
/// Frame-rate display: fps is static, so any script can read the latest value.
/// </summary>
public class FpsCounter : MonoBehaviour {
	public float updateInterval;
	private float lastInterval;
	private int frames;
	public static float fps;
	public bool showGUI;
	public string textPattern;
	public Rect guiRect;
	public TextAnchor rectAlignment;
	public TextAnchor contentAlignment;

	void Start () {
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	/// <summary>
	/// Counts the frames and, every updateInterval seconds of real time, turns them into fps.
	/// </summary>
	void Update () {
		frames++;
		float now = Time.realtimeSinceStartup;
		if (now > lastInterval + updateInterval) {
			fps = frames / (now - lastInterval);
			frames = 0;
			lastInterval = now;
		}
	}

	/// <summary>
	/// rectAlignment anchors guiRect to a corner, side or the centre of the screen (its x and y added) and
	/// contentAlignment places the text in it.
	/// </summary>
	void OnGUI () {
		if (!showGUI)
			return;
		Rect rect = guiRect;
		rect.x += (Screen.width - guiRect.width) * ((int)rectAlignment % 3) / 2;
		rect.y += (Screen.height - guiRect.height) * ((int)rectAlignment / 3) / 2;
		GUIStyle style = new GUIStyle();
		style.alignment = contentAlignment;
		GUI.Label(rect, string.Format(textPattern, fps), style);
	}
}
