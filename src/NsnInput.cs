using UnityEngine;

/// <summary>
/// The game's keyboard input.
/// </summary>
public static class NsnInput {
	public static bool KeyDown(KeyCode key) {
		return Input.GetKeyDown(key);
	}
}
