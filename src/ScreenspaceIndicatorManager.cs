using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Points on screen the tutorial and alerts draw attention to.
/// </summary>
public static class ScreenspaceIndicatorManager {
	public static List<Vector2> indicators = new List<Vector2>();

	public static void AddIndicator(Vector2 position) {
		indicators.Add(position);
	}

	public static void ClearAllIndicators() {
		indicators.Clear();
	}
}
