using UnityEngine;

public class BossStructure : MonoBehaviour {
	public Vector3 viewingLocation;

	public void SetInstantly(bool nice) {
	}

	public void SetNiceWithParticles() {
	}
}
