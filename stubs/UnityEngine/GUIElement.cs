// Stand-in for Unity's GUIElement, GUITexture and GUIText: plain state, nothing is drawn.
namespace UnityEngine {
	public class GUIElement : Behaviour {
	}

	public sealed class GUITexture : GUIElement {
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture { get; set; }
		public Rect pixelInset { get; set; }
	}

	public sealed class GUIText : GUIElement {
		public string text { get; set; } = "";
		public Font font { get; set; }
		public Material material { get; set; } = new Material();
		public Color color { get; set; } = Color.white;
	}
}
