using UnityEngine;

// The cursor the game wants: a tool's texture, the special-square cursor, or the default (current null).
public static class CursorManager {
	public static Texture current;
	public static bool special;

	public static void UseDefault() {
		current = null;
		special = false;
	}

	public static void UseSpecial() {
		current = null;
		special = true;
	}

	public static void UseThis(Texture texture) {
		current = texture;
		special = false;
	}
}
