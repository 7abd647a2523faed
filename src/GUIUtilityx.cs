using UnityEngine;

public static class GUIUtilityx {
	/// <summary>
	/// A rect of the given size centred on the screen.
	/// </summary>
	public static Rect CentredRect(IntVector2 size) {
		return new Rect((Screen.width - size.x) / 2, (Screen.height - size.y) / 2, size.x, size.y);
	}
}
