// Stand-in for Unity's Material: holds colours, an offset and a render queue.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		// Replaced on each SetColor, so a memberwise copy (Instantiate) shares nothing it could change.
		Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };
		// The renderer that made this copy (see Renderer.materials).
		internal Renderer owner;

		// Stand-in only: Unity makes materials from shaders or assets.
		public Material() {
		}

		public Material(Material source) {
			name = source.name;
			colors = source.colors;
			mainTextureOffset = source.mainTextureOffset;
			renderQueue = source.renderQueue;
		}

		public Color color {
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Vector2 mainTextureOffset { get; set; }

		// Unity's default geometry queue.
		public int renderQueue { get; set; } = 2000;

		public void SetColor(string propertyName, Color value) {
			colors = new Dictionary<string, Color>(colors);
			colors[propertyName] = value;
		}

		public Color GetColor(string propertyName) {
			Color c;
			colors.TryGetValue(propertyName, out c);
			return c;
		}
	}
}
