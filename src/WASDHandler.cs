using UnityEngine;

/// <summary>
/// Letter keys for the directions, next to the arrow keys.
/// </summary>
public static class WASDHandler {
	public static KeyCode WASDUp() {
		return KeyCode.W;
	}

	public static KeyCode WASDLeft() {
		return KeyCode.A;
	}

	public static KeyCode WASDRight() {
		return KeyCode.D;
	}
}
