using UnityEngine;

/// <summary>
/// Colour helpers for 2D Toolkit texts.
/// </summary>
public static class ColorUtility {
	/// <summary>
	/// Keeps the text's colour and sets its alpha.
	/// </summary>
	public static void SetRGBA(tk2dTextMesh textMesh, float alpha) {
		Color color = textMesh.color;
		color.a = alpha;
		textMesh.color = color;
	}
}
