using UnityEngine;
using System.Collections;

///<summary>
/// When attached to a game object, character make
/// more humanistic and less robotic noises.
///</summary>
[AddComponentMenu("Audio/Periodic Sounds")]
[RequireComponent(typeof(AudioSource))]
public class PeriodicSounds : MonoBehaviour {
	
	#region Members	
	
	/// <summary>
	/// A pool of sounds that are picked from at random.
	/// </summary>
	public AudioClip[] sounds;
	
	/// <summary>
	/// The minimum amount of time between sounds
	/// </summary>
	public float minTime;
	
	/// <summary>
	/// The maximum amount of time between sounds
	/// </summary>
	public float maxTime;
	#endregion
	
	#region Monobehavior
	
	/// <summary>
	/// Enters into a loop playing sounds out of audio.
	/// </summary>
	protected IEnumerator Start() {
		if(sounds == null || sounds.Length == 0) {
			yield break;
		}
		while(true) {
			AudioClip clip = sounds[Randomx.Index(sounds)];
			// Null clips in the pool are skipped but still cost a wait.
			if(audio && clip) {
				audio.PlayOneShot(clip);
			}
			// Waits a random time between minTime and maxTime before the next sound.
			yield return new WaitForSeconds(Random.Range(minTime, maxTime));
		}
	}
	#endregion
}
