// Stand-in for Unity's Rigidbody, ForceMode and Physics: velocity only; no gravity or collisions.
namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Impulse = 1
	}

	public sealed class Rigidbody : Component {
		public bool isKinematic { get; set; }
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;

		// Force acts over one physics step; Impulse at once.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (!isKinematic) {
				velocity += force * ((mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime) / mass);
			}
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			AddForce(force, mode);
		}

		protected internal override void EngineUpdate() {
			if (!isKinematic) {
				transform.position += velocity * Time.deltaTime;
			}
		}
	}

	public static class Physics {
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) {
		}
	}
}
