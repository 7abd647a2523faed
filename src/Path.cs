using UnityEngine;
using System.Collections.Generic;

// The path tool: its subtools lay dirt (0) or cobble (1) on the squares clicked or dragged over.
[AddComponentMenu("Interface/Path")]
public class Path : Tool {
	// Squares where paths meet the road: a path square is connected when path squares join it to one of these.
	public Vector2[] roadEntries;

	public override void OnSwitchTo(string subtoolName) {
		subtoolIndex = Mathf.Max(0, System.Array.IndexOf(SubtoolNames, subtoolName));
	}

	public override bool CanUseOn(Square square) {
		return square.Passable && !square.HasGrave;
	}

	public override Color HighlightColor(Square square) {
		return CanUseOn(square) ? selectionColor : Color.red;
	}

	public override void MouseDown(Square square) {
		Lay(square);
	}

	public override void MouseDrag(Square square) {
		Lay(square);
	}

	// Laying handles the click, so the player does not walk.
	public override bool MouseUp(Square square) {
		return true;
	}

	void Lay(Square square) {
		TileType tileType = subtoolIndex == 0 ? TileType.DirtPath : TileType.CobblePath;
		if (!square || !CanUseOn(square) || square.tileType == tileType) {
			return;
		}
		square.tileType = tileType;
		ConnectPaths();
		if (SaveLoad.instance) {
			SaveLoad.instance.dirtPath.UpdateMesh();
			SaveLoad.instance.cobblePath.UpdateMesh();
		}
	}

	public void ConnectPaths() {
		Queue<Square> open = new Queue<Square>();
		foreach (Square square in Grid.squares) {
			square.ConnectedPath = false;
		}
		foreach (Vector2 entry in roadEntries ?? new Vector2[0]) {
			open.Enqueue(Grid.GetSquare(entry));
		}
		while (open.Count > 0) {
			Square square = open.Dequeue();
			if (!square || square.ConnectedPath || square.tileType == TileType.None) {
				continue;
			}
			square.ConnectedPath = true;
			foreach (Square next in Grid.Neighbours(square)) {
				open.Enqueue(next);
			}
		}
	}
}
