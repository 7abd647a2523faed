using UnityEngine;
using System.Collections.Generic;

// Walks the player along Grid paths, one square centre after another, through its MoveController.
[AddComponentMenu("Player/MoveControllerPathfinder")]
public class MoveControllerPathfinder : MonoBehaviour {
	public static MoveControllerPathfinder instance;

	public MoveController controller;
	public float waypointDistance = 0.05f;

	LinkedList<Square> path;
	IMouseMover mover;

	void Awake() {
		instance = this;
		if (!controller) {
			controller = (MoveController)GetComponent(typeof(MoveController));
		}
	}

	// A blocked square is not walked to.
	public void MoveToSquare(Square square) {
		if (!square.Passable) {
			return;
		}
		Stop();
		path = Grid.GetPath(Grid.WorldToGridSquare(transform.position), square);
	}

	// Walks to the nearest reachable passable neighbour of the square; the mover hears Arrived there,
	// or Failed at once when no neighbour can be reached.
	public void MoveNextToSquare(Square square, IMouseMover mover) {
		Stop();
		Square here = Grid.WorldToGridSquare(transform.position);
		LinkedList<Square> best = null;
		foreach (Square next in Grid.Neighbours(square)) {
			if (!next || !next.Passable) {
				continue;
			}
			LinkedList<Square> candidate = Grid.GetPath(here, next);
			if ((candidate.Count > 0 || next == here) && (best == null || candidate.Count < best.Count)) {
				best = candidate;
			}
		}
		if (best == null) {
			mover.Failed();
			return;
		}
		path = best;
		this.mover = mover;
	}

	public static void FailTheMove() {
		if (!instance) {
			return;
		}
		IMouseMover mover = instance.mover;
		instance.Stop();
		if (mover != null) {
			mover.Failed();
		}
	}

	void Stop() {
		path = null;
		mover = null;
	}

	void Update() {
		if (path == null || TimeManager.Paused) {
			return;
		}
		while (path.Count > 0 && FlatDistance(path.First.Value) < waypointDistance) {
			path.RemoveFirst();
		}
		if (path.Count > 0) {
			Vector3 change = path.First.Value.transform.position - transform.position;
			change.y = 0;
			// The last step is shortened so the player stops on the square centre.
			float step = Mathf.Max(controller.speed * Time.deltaTime, 0.0001f);
			controller.Move(change.magnitude > step ? change.normalized : change / step);
			return;
		}
		IMouseMover arrived = mover;
		Stop();
		if (arrived != null) {
			arrived.Arrived();
		}
	}

	float FlatDistance(Square square) {
		Vector3 target = square.transform.position;
		target.y = transform.position.y;
		return Vector3.Distance(transform.position, target);
	}
}
