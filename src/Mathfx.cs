public static class Mathfx {
	public static int Min(int a, int b) {
		return a < b ? a : b;
	}

	public static int Max(int a, int b) {
		return a > b ? a : b;
	}

	/// <summary>
	/// t clamped to 0..1, then eased in and out: t*t*(3-2t).
	/// </summary>
	public static float SmoothStep01(float t) {
		t = t < 0 ? 0 : (t > 1 ? 1 : t);
		return t * t * (3 - 2 * t);
	}
}
