/*
 * When the player enters the trigger, a coroutine stops the ghost, fails the player's move and
 * shows the "ghost" tip. It then waits until the game is unpaused, destroys the ghost's bell after
 * 3 seconds and forces the day to end. If `ghost` is null, the coroutine does nothing.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Enemies/Ghost Contact")]
public class GhostContact : MonoBehaviour {
	#region Members

	public GhostMovement ghost;
	
	#endregion
	
	#region Methods

	protected void OnTriggerEnter(Collider other) {
		if(other.gameObject == Player.gameObject) {
			StartCoroutine(CaughtByGhost());
		}
	}
	
	private IEnumerator CaughtByGhost() {
		#region Stop Ghost
		if(ghost == null) {
			yield break;
		}
		ghost.enabled = false;
		#endregion
		
		#region Stop Player
		MoveControllerPathfinder.FailTheMove();
		Tutorials.ShowTip("ghost");
		#endregion

		#region Wait till after Paused
		// Pauses are usually when tips are shown.
		while(TimeManager.Paused) {
			yield return 1;
		}
		#endregion
		
		#region Stop bell ring
		if(ghost.GetComponent(typeof(GhostBell)) != null) {
			Destroy(ghost.GetComponent(typeof(GhostBell)), 3f);
		}
		#endregion
		
		#region Day has ended
		TimeManager.ForcedDayEnd();
		#endregion
	}
	
	#endregion
}
