using UnityEngine;

/// <summary>
/// Reads an object's render layer, and sets it on the object and all its children.
/// </summary>
public static class LayerUtility {
	public static void SetLayer(GameObject go, int layer) {
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayer(child.gameObject, layer);
	}

	public static int GetLayer(GameObject go) {
		return go.layer;
	}
}
