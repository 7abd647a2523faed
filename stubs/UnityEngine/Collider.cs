// Stand-in for Unity's Collider and CharacterController: plain state; bounds are a box around the transform.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// Stand-in: every collider is a world-aligned box of this size and offset from the transform position.
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		public Bounds bounds {
			get { return new Bounds(transform.position + center, size); }
		}
	}

	public sealed class CharacterController : Collider {
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
	}
}
