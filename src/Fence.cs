/*
 * Shows or hides a set of fence objects for an upgrade level. At or above `levelToHide`, every
 * fence is hidden and SwapBlockers gets false. Below it, the fence at index `level` shows if
 * `naturalLevel` is not above `level`; otherwise the fence at `naturalLevel` shows. For example,
 * level 1 and naturalLevel 3 show only index 3. UpdateWithEffects also emits 80 particles first.
 */
using UnityEngine;

public class Fence : LevelUpdater {
	
	public int levelToHide;
	public int naturalLevel;
	public GameObject[] levelFences;
	public ParticleEmitter emitter;
	
	#region Methods

	#region Swap Fence on the fly
	protected override void UpdateWithEffects(int level) {		
		if(level <= levelToHide && emitter != null) {
			emitter.Emit(80);
		}
		UpdateInstant(level);
	}
	
	protected override void UpdateInstant(int level) {
		if(levelFences == null) {
			return;
		}
		for(int i = 0; i < levelFences.Length; i++) {
			if(levelFences[i] == null) {
				continue;
			}
			
			if(level >= levelToHide) {
				levelFences[i].SetActiveRecursively(false);
			} else if(i < level) {
				levelFences[i].SetActiveRecursively(false);
			} else if(i == level && naturalLevel <= level) {
				// Any upgrades made that you purchased but haven't seen yet.
				levelFences[i].SetActiveRecursively(true);
			} else if(i == naturalLevel && naturalLevel > level) {
				// The unpowered fence is above the upgrades you've purchased but haven't seen yet.
				levelFences[i].SetActiveRecursively(true);
			} else {
				levelFences[i].SetActiveRecursively(false);
			}
		}
		

		if(level < levelToHide) {
			SwapBlockers(true);
		}
		if(level >= levelToHide) {
			SwapBlockers(false);
		}
	}
	#endregion
	#endregion
}
