using UnityEngine;

public struct IntVector2 {
	public int x, y;

	public IntVector2(int x, int y) {
		this.x = x;
		this.y = y;
	}

	public static implicit operator Vector2(IntVector2 v) {
		return new Vector2(v.x, v.y);
	}

	// From a Vector2 each axis is truncated toward zero, as an (int) cast does.
	public static implicit operator IntVector2(Vector2 v) {
		return new IntVector2((int)v.x, (int)v.y);
	}
}
