/*
 * Plays `clip` at the object's position once more than `delay` seconds pass; lastPlay starts at
 * -100, so the clip plays at once.
 */
using UnityEngine;

[AddComponentMenu("Enemies/GhostBell")]
public class GhostBell : MonoBehaviour {
	#region Members

	public AudioClip clip;
	
	public float delay = 2f;
	
	private float lastPlay = -100f;
	
	#endregion

	#region Methods

	protected void Update () {
		if(clip && Time.time > lastPlay + delay) {
			Audio.PlayClipAtPoint(clip, transform.position);
			lastPlay = Time.time;
		}
	}

	#endregion
}
