/*
 * Hands a one-off clip at a world position to AudioSource.PlayClipAtPoint.
 */
using UnityEngine;

public static class Audio {
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
		AudioSource.PlayClipAtPoint(clip, position);
	}
}
