using UnityEngine;

[AddComponentMenu("Grid/Square")]
public class Square : MonoBehaviour {
	public IntVector2 location;
	public SquareItemType type;
	public SquareItem item;
	public TileType tileType;
	public Grave grave;

	// Set by Path.ConnectPaths: this path square joins a road entry through path squares.
	public bool ConnectedPath { get; set; }

	public bool Passable {
		get {
			return !type || type == Grid.noItemType || type.passable;
		}
	}

	// Special squares hold an item that answers OnSpecial: every NPC is a DialogNPC.
	public bool Special {
		get {
			return item && item.GetComponent(typeof(DialogNPC));
		}
	}

	public bool HasGrave {
		get {
			return grave != null;
		}
	}

	public void CallSpecial() {
		if (item) {
			item.gameObject.SendMessage("OnSpecial", SendMessageOptions.DontRequireReceiver);
		}
	}
}
