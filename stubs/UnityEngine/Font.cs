// Stand-in for Unity's Font: a name and a material; every printable character is present.
namespace UnityEngine {
	public sealed class Font : Object {
		public Material material { get; set; } = new Material();

		public bool HasCharacter(char c) {
			return !char.IsControl(c);
		}
	}
}
