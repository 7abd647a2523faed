/// <summary>
/// The kind of path on a square, or none; TiledDecal counts squares of each kind.
/// </summary>
public enum TileType {
	None,
	DirtPath,
	CobblePath
}
