/*
 * Shows one of two objects depending on whether the level has reached levelToChange, and can block
 * or clear unpassableArea at the same time; the effects path emits 80 particles first.
 */
using UnityEngine;

public class LevelChangingStructure : LevelUpdater {
	
	public int levelToChange;
	public bool swapUnpassableAtChange;
	public GameObject startingObject, changedObject;
	public ParticleEmitter emitter;
	
	protected override void UpdateWithEffects(int level) {
		if (emitter != null) {
			emitter.Emit(80);
		}
		UpdateInstant(level);
	}
	
	protected override void UpdateInstant(int level) {
		// Reaching the threshold already counts as changed, e.g. levelToChange 3 with level 3
		// shows changedObject.
		if (level >= levelToChange) {
			if (startingObject) {
				startingObject.active = false;
			}
			if (changedObject) {
				changedObject.active = true;
			}
			if (swapUnpassableAtChange) {
				SwapBlockers(false);
			}
		}
		else {
			if (startingObject) {
				startingObject.active = true;
			}
			if (changedObject) {
				changedObject.active = false;
			}
			if (swapUnpassableAtChange) {
				SwapBlockers(true);
			}
		}
	}
}
