using UnityEngine;

// A kind of thing that can stand on a square. Grid.PlaceItem instantiates prefab, when set, as the square's item.
[AddComponentMenu("Grid/SquareItemType")]
public class SquareItemType : MonoBehaviour, INamed {
	public string fullName;
	public string shortName;
	public string description;
	public string likeDescription;
	public string dislikeDescription;
	public Texture2D icon;
	public StockCategory category = StockCategory.None;
	public int value;
	public bool magic;
	public bool passable = true;
	public GameObject prefab;

	public string ShortName {
		get {
			return shortName;
		}
	}

	public string FullName {
		get {
			return fullName;
		}
	}

	public Texture2D Icon {
		get {
			return icon;
		}
	}

	public string Description {
		get {
			return description;
		}
	}

	public string LikeDescription {
		get {
			return likeDescription;
		}
	}

	public string DislikeDescription {
		get {
			return dislikeDescription;
		}
	}
}
