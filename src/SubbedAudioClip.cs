using UnityEngine;

// A spoken clip with its subtitles: subtitles[i] shows from times[i] seconds into the clip until the next one.
public class SubbedAudioClip : MonoBehaviour {
	public AudioClip clip;
	public string[] subtitles;
	public float[] times;
}
