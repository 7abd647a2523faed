using UnityEngine;

// Plays one SubbedAudioClip at a time on an object of its own, which goes with the level.
public static class SubbedAudioManager {
	static AudioSource source;

	public static void Play(SubbedAudioClip clip) {
		PrematureStop();
		GameObject go = new GameObject("Subbed audio");
		source = go.AddComponent<AudioSource>();
		source.clip = clip.clip;
		source.Play();
		go.AddComponent<Subtitles>().clip = clip;
	}

	// Stopping the audio also ends its subtitles.
	public static void PrematureStop() {
		if (source) {
			source.Stop();
		}
	}

	class Subtitles : MonoBehaviour {
		public SubbedAudioClip clip;

		void OnGUI() {
			if (!audio.isPlaying) {
				Destroy(gameObject);
				return;
			}
			int line = -1;
			for (int i = 0; i < clip.times.Length; i++) {
				if (audio.time >= clip.times[i]) {
					line = i;
				}
			}
			if (line >= 0) {
				GUI.Label(new Rect(0, Screen.height - 80, Screen.width, 60), Localization.Translate(clip.subtitles[line]));
			}
		}
	}
}
