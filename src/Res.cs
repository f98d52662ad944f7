/*
 * Builds a new GUIStyle from a font size, text colour, bold flag and alignment on each call, so
 * callers never share one style object.
 */
using UnityEngine;

/// <summary>
/// Shared GUI styles.
/// </summary>
public static class Res {
	public static GUIStyle GetFontStyle(int size, Color color, bool bold, TextAnchor anchor) {
		GUIStyle style = new GUIStyle();
		style.fontSize = size;
		style.normal.textColor = color;
		style.fontStyle = bold ? FontStyle.Bold : FontStyle.Normal;
		style.alignment = anchor;
		return style;
	}
}
