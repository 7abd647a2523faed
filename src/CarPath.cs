/*
 * Defines an ordered list of CarNode waypoints, plus a grid rectangle that is blocked while a car
 * is parked.
 */
using UnityEngine;

public class CarNode:MonoBehaviour
{
	/// <summary>
	/// A car passing this node parks if its own wait flag is also set.
	/// </summary>
	public bool wait = false;
}

[AddComponentMenu("Scripts/CarPath")]
public class CarPath:MonoBehaviour
{
	public CarNode[] path;
	public Rect unpassableArea;
	public Color debugColor;

	void OnDrawGizmos()
	{
		Gizmos.color = debugColor;
		for(int i = 1;i < path.Length;i++) {
			if(path[i] && path[i-1]) {
				Gizmos.DrawLine(path[i-1].transform.position, path[i].transform.position);
			}
		}
	}

	/// <summary>
	/// true fills each square in unpassableArea with the blocking type; false fills them with the
	/// empty type, whatever they held before.
	/// </summary>
	public void SwapBlockers(bool on)
	{
		if(on) {
			Square[] unpath = Grid.FlattenSquareArray(GridSelection.GetSquaresFromSelection(unpassableArea));
			foreach(Square square in unpath) {
				Grid.ReplaceSquare(square.location, Grid.blockingType);
			}
		}

		if(!on) {
			//unswap
			Square[] unpath = Grid.FlattenSquareArray(GridSelection.GetSquaresFromSelection(unpassableArea));
			foreach(Square square in unpath) {
				Grid.ReplaceSquare(square.location, Grid.noItemType);
			}
		}
	}

	[ContextMenu("Reverse Path")]
	public void Reverse()
	{
		System.Array.Reverse(path);
	}
}
