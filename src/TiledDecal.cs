using UnityEngine;

// The ground decal of one path kind; nothing is drawn, UpdateMesh recounts the squares it covers.
[AddComponentMenu("Grid/TiledDecal")]
public class TiledDecal : MonoBehaviour {
	public TileType tileType;
	public int tiles;

	public void UpdateMesh() {
		tiles = 0;
		if (Grid.squares == null) {
			return;
		}
		foreach (Square square in Grid.squares) {
			if (square.tileType == tileType) {
				tiles++;
			}
		}
	}
}
