// Stand-in for Unity's AudioSource, AudioClip and AudioListener: play state only, no sound.
namespace UnityEngine {
	public sealed class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public bool playOnAwake { get; set; } = true;

		// As in Unity, the clip plays as the source's object awakes, unless playOnAwake is off.
		protected internal override void EngineAwake() {
			if (playOnAwake && clip != null) {
				Play();
			}
		}

		public void Play() {
			isPlaying = true;
			time = 0f;
		}

		public void Stop() {
			isPlaying = false;
			time = 0f;
		}

		// One-shots overlap and leave this source's state alone.
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = (AudioSource)go.AddComponent(typeof(AudioSource));
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}

		protected internal override void EngineUpdate() {
			if (!isPlaying) {
				return;
			}
			time += Time.deltaTime;
			if (clip != null && time < clip.length) {
				return;
			}
			if (loop && clip != null && clip.length > 0f) {
				time %= clip.length;
			} else {
				Stop();
			}
		}
	}

	public sealed class AudioClip : Object {
		// Stand-in only: Unity's clips come from the asset pipeline.
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
	}

	public sealed class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
