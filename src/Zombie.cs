using UnityEngine;
using System.Collections.Generic;

///<summary>
/// Moves the zombie along random paths over the grid through its MoveController,
/// and sends it home to its grave when told to.
///</summary>
[AddComponentMenu("Enemies/Zombie")]
public class Zombie : MonoBehaviour, ICleanup {
	#region Members

	/// <summary>
	/// The controller!
	/// </summary>
	public MoveController controller;
	
	/// <summary>
	/// How close to path square before going to next waypoint.
	/// </summary>
	public float waypointDistance = 0.1f;
	
	/// <summary>
	/// How long to wait after pausing.
	/// </summary>
	public float pauseLength = 2;
	
	/// <summary>
	/// How far the character has to move
	/// before it stops counting as stuck.
	/// </summary>
	public float stuckDistance = 0.1f;
	
	/// <summary>
	/// How often to check if character is stuck.
	/// </summary>
	public float checkStuckTime = 1;

	/// <summary>
	/// The time that the last pause started.
	/// </summary>
	private float pathFinished 	 	 = 0;
	/// <summary>
	/// Set by GoHome; the zombie is destroyed when its current path runs out.
	/// </summary>
	private bool  headingHome;
	private float lastCheckedStuck 	 = 0;
	private Vector3 lastCheckedPosition = Vector3.zero;

	private LinkedList<Square> 	path;
	#endregion

	#region Monobehavior
	
	/// <summary>
	/// Stuff that happens when the
	/// character comes into existence.
	/// </summary>
	private void Start() {
		TimeManager.RegisterCleanup(this);
		// Zombies pass through the player instead of blocking them.
		Physics.IgnoreCollision(((CharacterController)GetComponent(typeof(CharacterController))), Player.moveController.controller);
	}
	
	#endregion
	
	#region ICleanup
	public void Cleanup() {
		TimeManager.DeregisterCleanup(this);
		Destroy(gameObject);
	}
	
	public void CleanupForLoad() {
		Cleanup();
	}
	#endregion
	
	#region Methods

	/// <summary>
	/// Basically tells the enemy to WalkTo(Random Location).
	/// </summary>
	private void Update () {
		if(!controller) {
			return;
		}
		
		if(TimeManager.Paused) {
			return;
		}
		#region Vars
		// Paused for pauseLength seconds after each finished path.
		bool  paused 	= pathFinished + pauseLength > Time.time;
		bool  tryEndPause = false;

		// Once per checkStuckTime, moving less than stuckDistance forces a fresh path without a
		// pause.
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
		
		#region Pathfinding
		if(path == null || path.Count == 0 || tryEndPause) {
			if(!tryEndPause) {
				// Pause
				pathFinished = Time.time;
			}
			if(headingHome) {
				// Deregistered before Destroy so cleanup never touches a destroyed zombie.
				TimeManager.DeregisterCleanup(this);
				Destroy(gameObject);
			}
			tryEndPause = false;
			
			Square goal;
			// Loops until a passable square is found; a grid with none hangs here.
			do{
				goal =  Grid.GetRandomSquare();
			} while(!goal.Passable);
			
			GetNewPath(goal);
		}	

		// Drops every waypoint already within waypointDistance horizontally; a null square counts
		// as infinitely far and is not dropped.
		while(path != null && path.Count > 0 && WaypointDistance(path.First.Value) < waypointDistance) {
			path.RemoveFirst();
		}
		#endregion

		#region Movement
		// A null first square stalls movement.
		if(path != null && path.Count > 0 && path.First.Value) {
			Vector3 target = path.First.Value.transform.position;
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
		path = Grid.GetPath(Grid.WorldToGridSquare(transform.position), goal);
	}
	
	public void GoHome(Grave home) {
		if(home == null) {
			return;
		}
		
		// Takes the first valid square near the grave; if there is none the current path is kept,
		// but the zombie still leaves once that path ends.
		List<Square> squares = Funeral.ValidSquares(home, Grid.WorldToGridPosition(transform.position));
		if(squares.Count > 0) {
			GetNewPath(squares[0]);
		}
		headingHome = true;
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
