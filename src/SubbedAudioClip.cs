using UnityEngine;

/// <summary>
/// A clip with subtitles, each shown from its time in seconds.
/// </summary>
public class SubbedAudioClip : MonoBehaviour {
	public AudioClip clip;
	public string[] subtitles;
	public float[] times;
}
