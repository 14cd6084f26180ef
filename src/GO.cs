using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// GameObject helpers.
/// </summary>
public static class GO {
	/// <summary>
	/// The direct children of go, in order.
	/// </summary>
	public static IEnumerable<GameObject> Children(GameObject go) {
		foreach (Transform child in go.transform)
			yield return child.gameObject;
	}
}
