using UnityEngine;
using System.Collections.Generic;

// The square centres an NPC walks through from one world point to another, over Grid.GetPath.
public class NPCPath {
	public static readonly NPCPath empty = new NPCPath();

	List<Vector3> points = new List<Vector3>();
	int index;
	bool failed;

	NPCPath() {
	}

	public NPCPath(Vector3 from, Vector3 to, int unused) {
		Square start = Grid.WorldToGridSquare(from);
		Square goal = Grid.WorldToGridSquare(to);
		foreach (Square square in Grid.GetPath(start, goal)) {
			points.Add(square.transform.position);
		}
		failed = points.Count == 0 && start != goal;
	}

	public Vector3 Current() {
		return points[index];
	}

	public void Advance() {
		if (index < points.Count) {
			index++;
		}
	}

	public bool Finished {
		get {
			return index >= points.Count;
		}
	}

	public bool Failed {
		get {
			return failed;
		}
	}

	// The points still ahead.
	public int Length {
		get {
			return points.Count - index;
		}
	}
}
