using UnityEngine;
using System.Collections.Generic;

// Points on screen the tutorial and alerts draw attention to, in GUI coordinates; each is drawn as the indicator
// picture centred on it.
public class ScreenspaceIndicatorManager : MonoBehaviour {
	public static List<Vector2> indicators = new List<Vector2>();
	public Texture indicator;
	public Vector2 size = new Vector2(32, 32);

	public static void AddIndicator(Vector2 position) {
		indicators.Add(position);
	}

	// A world position is marked at the screen point the main camera puts it at.
	public static void AddIndicator(Vector3 worldPosition) {
		Vector3 screen = Camera.main.WorldToScreenPoint(worldPosition);
		AddIndicator(new Vector2(screen.x, Screen.height - screen.y));
	}

	public static void ClearAllIndicators() {
		indicators.Clear();
	}

	void OnGUI() {
		foreach (Vector2 position in indicators) {
			GUI.Label(new Rect(position.x - size.x / 2, position.y - size.y / 2, size.x, size.y), indicator);
		}
	}
}
