using UnityEngine;
using System.Collections.Generic;

// Rectangles of squares: reading the squares they cover, and the highlight shown on each layer.
public static class GridSelection {
	public enum Layer {
		Tool
	}

	// What each layer shows now, for the host to inspect; a hidden layer has no entry.
	public static Dictionary<Layer, Rect> shownRects = new Dictionary<Layer, Rect>();
	public static Dictionary<Layer, Color> shownColors = new Dictionary<Layer, Color>();

	// The squares under a rect in grid units, indexed [x, y] from its corner; null outside the grid,
	// and null altogether when none is inside.
	public static Square[,] GetSquaresFromSelection(Rect selection) {
		int x0 = Mathf.RoundToInt(selection.x), y0 = Mathf.RoundToInt(selection.y);
		Square[,] result = new Square[Mathf.RoundToInt(selection.width), Mathf.RoundToInt(selection.height)];
		bool any = false;
		for (int x = 0; x < result.GetLength(0); x++) {
			for (int y = 0; y < result.GetLength(1); y++) {
				result[x, y] = Grid.GetSquare(new IntVector2(x0 + x, y0 + y));
				any = any || result[x, y];
			}
		}
		return any ? result : null;
	}

	public static void ShowSelection(Layer layer, Rect selection, Color color) {
		shownRects[layer] = selection;
		shownColors[layer] = color;
	}

	public static void HideSelection(Layer layer) {
		shownRects.Remove(layer);
		shownColors.Remove(layer);
	}
}
