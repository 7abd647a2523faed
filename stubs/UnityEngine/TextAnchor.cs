// Stand-in for Unity's TextAnchor (only the anchor the game uses).
namespace UnityEngine {
	public enum TextAnchor {
		UpperLeft
	}
}
