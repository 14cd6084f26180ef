using UnityEngine;

/// <summary>
/// Looks for a descendant by name, depth first; null when there is none.
/// </summary>
public static class FindInChildrenExtensions {
	public static GameObject FindInChildren(this GameObject go, string name) {
		Transform found = go.transform.FindInChildren(name);
		return found == null ? null : found.gameObject;
	}

	public static Transform FindInChildren(this Transform transform, string name) {
		foreach (Transform child in transform) {
			if (child.name == name)
				return child;
			Transform found = child.FindInChildren(name);
			if (found != null)
				return found;
		}
		return null;
	}
}
