using UnityEngine;

// A boss job's structure: plainObject shows until the job unlocks, niceObject from then on; the camera views
// it from viewingLocation.
public class BossStructure : MonoBehaviour {
	public Vector3 viewingLocation;
	public GameObject plainObject, niceObject;
	public ParticleEmitter emitter;

	public void SetInstantly(bool nice) {
		plainObject.active = !nice;
		niceObject.active = nice;
	}

	// The burst is as big as a level change's (LevelChangingStructure).
	public void SetNiceWithParticles() {
		emitter.Emit(80);
		SetInstantly(true);
	}
}
