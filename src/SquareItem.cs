/*
 * Marks an object as a grid item with a type and whether it can be collected.
 */
using UnityEngine;

[AddComponentMenu("Grid/SquareItem")]
public class SquareItem : MonoBehaviour {
	public SquareItemType type;
	public bool collectible;
}
