using UnityEngine;

// Moves its object on the x/z plane at speed, facing the way it moves.
[AddComponentMenu("Player/MoveController")]
public class MoveController : MonoBehaviour {
	// Units per second for a unit-length direction.
	public float speed = 3;
	public CharacterController controller;

	Vector3 facing = Vector3.forward;
	float currentSpeed;
	float lastMoved;
	bool moved;

	void Awake() {
		controller = (CharacterController)GetComponent(typeof(CharacterController));
	}

	public void Move(Vector3 direction) {
		direction.y = 0;
		if (direction == Vector3.zero) {
			return;
		}
		transform.position += direction * speed * Time.deltaTime;
		transform.rotation = Quaternion.LookRotation(direction);
		facing = direction;
		currentSpeed = direction.magnitude * speed;
		lastMoved = Time.time;
		moved = true;
	}

	void LateUpdate() {
		if (!moved) {
			currentSpeed = 0;
		}
		moved = false;
	}

	public float CurrentSpeed {
		get {
			return currentSpeed;
		}
	}

	// The facing direction snapped to the nearest grid direction.
	public Vector3 Direction {
		get {
			if (Mathf.Abs(facing.x) >= Mathf.Abs(facing.z)) {
				return facing.x > 0 ? Vector3.right : -Vector3.right;
			}
			return facing.z > 0 ? Vector3.forward : -Vector3.forward;
		}
	}

	public float IdleTime {
		get {
			return Time.time - lastMoved;
		}
	}
}
