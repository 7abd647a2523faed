using UnityEngine;
using System.Collections.Generic;

// Points on screen the tutorial and alerts draw attention to.
public static class ScreenspaceIndicatorManager {
	public static List<Vector2> indicators = new List<Vector2>();

	public static void AddIndicator(Vector2 position) {
		indicators.Add(position);
	}

	public static void ClearAllIndicators() {
		indicators.Clear();
	}
}
