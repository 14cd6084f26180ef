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
	}

	void Update () {
	}

	void OnGUI () {
	}
}
