using UnityEngine;

///<summary>
/// Moves GhostMovement along a random path of the grid.
///</summary>
[AddComponentMenu("Enemies/Ghost Movement")]
public class GhostMovement : MonoBehaviour {
	#region Members
 
	/// <summary>
	/// The movement controller the ghost moves with.
	/// </summary>
	public MoveController controller;
	
	/// <summary>
	/// Should we really chase after the player?
	/// </summary>
	public bool chasesPlayer;
	public float waypointDistance = 0.1f;
	public float pauseLength = 2f;
	public float stuckDistance = 0.1f;
	public float checkStuckTime = 1f;
	
	private float pathFinished;
	private float lastCheckedStuck;
	private Vector3 lastCheckedPosition;
	private NPCPath path;
	#endregion

	#region Methods

	/// <summary>
	/// Do Once Tip
	/// </summary>
	private void Start() {
		Tutorials.ShowTip("firstghost");
	}
	
	/// <summary>
	/// Most of the movement code is here.
	/// </summary>
	private void Update () {
		if(!controller) {
			return;
		}
		
		if(TimeManager.Paused) {
			return;
		}
		
		#region Vars
		// A ghost counts as paused for pauseLength seconds after a path ends.
		bool paused = pathFinished + pauseLength > Time.time;
		bool tryEndPause = false;
		
		// At most once per checkStuckTime, a ghost that moved less than stuckDistance is treated
		// as stuck and given a new path without a pause.
		if(Time.time > lastCheckedStuck + checkStuckTime) {
			lastCheckedStuck = Time.time;
			if(!paused) {
				if(Vector3.Distance(lastCheckedPosition, transform.position) < stuckDistance) {
					tryEndPause = true;
					Debug.Log("Stuck!");
				}
				lastCheckedPosition = transform.position;
			}
		}
		#endregion

		#region Path finding
		if(chasesPlayer) {
			if(!paused) {
				// A chasing ghost re-paths to the player every frame it isn't paused.
				GetNewPath(Grid.WorldToGridSquare(Player.transform.position));
			}
		} else if(path == null || path.Length == 0 || tryEndPause) {
			if(!tryEndPause) {
				// Pause
				pathFinished = Time.time;
			}
			// Passable is checked by looping; if the grid has no passable square this never ends.
			tryEndPause = false;
			
			Square goal;
			do{
				goal = Grid.GetRandomSquare();
			} while(!goal.Passable);
			
			GetNewPath(goal);
		}
		
		// Skips every waypoint already within waypointDistance in the horizontal plane, so several
		// can be consumed in one frame.
		while(path != null && !path.Finished) {
			if(Vector3.Distance(transform.position, new Vector3(path.Current().x, transform.position.y, path.Current().z)) >= waypointDistance) {
				break;
			}
			path.Advance();
		}
		#endregion

		#region Movement
		if(path != null && !path.Finished) {
			Vector3 target = path.Current();
			// Height is flattened so the ghost steers only horizontally.
			target.y = transform.position.y;
			Vector3 change = target - transform.position;
			if(!paused) {
				controller.Move(change.normalized);
			}
		}
		#endregion
	}
	
	/// <summary>
	/// Makes a new path to the goal square.
	/// </summary>
	private void GetNewPath(Square goal) {	
		// A missing goal keeps the old path.
		if(!goal) {
			return;
		}
		path = new NPCPath(transform.position, goal.transform.position, 0);
	}
	
	private float WaypointDistance(Square square) {
		if(square == null) {
			return float.PositiveInfinity;
		}
		
		Vector3 target = square.transform.position;		
		target.y = transform.position.y;
		return Vector3.Distance(transform.position, target);
	}
	#endregion
}
