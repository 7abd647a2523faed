using UnityEngine;
using System.Collections;

///<summary>
/// Controls when the ghost is allowed to move.
///</summary>
[AddComponentMenu("Enemies/Ghost Controller")]
public class GhostStartStop : MonoBehaviour, ICleanup {
	
	#region Members
	
	/// <summary>
	/// The ghost's movement script.
	/// </summary>
	public GhostMovement ghostMovement;
	
	public GameObject ghostCollider;
	
	/// <summary>
	/// The ghost's renderer.
	/// </summary>
	public Renderer ghostRenderer;
	
	/// <summary>
	/// How long the ghost takes to appear.
	/// </summary>
	public float fadeTime = 3;
	#endregion

	#region Monobehaviors
	
	/// <summary>
	/// Fade Control.
	/// </summary>
	protected IEnumerator Start () {
		
		#region Vars 
		// Every reference must be set or the ghost stays invisible-to-logic: it never fades, never
		// moves, and is not registered for cleanup.
		if(!ghostRenderer || !ghostRenderer.material || !ghostMovement || !ghostCollider) {
			yield break;
		}
		TimeManager.RegisterCleanup(this);
		
		float beginTime = Time.time;
		Color originalColor = ghostRenderer.material.color;
		#endregion
		
		#region Fade
		while(Time.time < beginTime + fadeTime) {
			// Progress runs 0 to 1 over fadeTime; with fadeTime 3, at 1.5 s the colour is halfway
			// from black.
			float progress = (Time.time - beginTime)/fadeTime;
			ghostRenderer.material.color = Color.Lerp(Color.black, originalColor, progress);
			yield return 1;
		}
		#endregion
		
		#region End
		// The exact original colour is set because the loop exits before progress reaches 1.
		ghostRenderer.material.color = originalColor;
		ghostMovement.enabled = true;
		// Movement and contact turn on only after the fade, so a ghost can't catch the player
		// while still appearing.
		ghostCollider.active = true;
		#endregion
	}
	#endregion

	#region Interfaces
	public void Cleanup() {
		TimeManager.DeregisterCleanup(this);
		Destroy(gameObject);
	}
	
	public void CleanupForLoad() {
		Cleanup();
	}
	#endregion

}
