// Stand-in for Unity's Light and LensFlare: plain state, nothing is lit.
namespace UnityEngine {
	public sealed class Light : Behaviour {
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public sealed class LensFlare : Behaviour {
	}
}
