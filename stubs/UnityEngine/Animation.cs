// Stand-in for Unity's Animation, AnimationState, AnimationClip, TrackedReference and WrapMode: states and weights only.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unity's PingPong and ClampForever modes are missing here; only these three exist.
	/// </summary>
	public enum WrapMode {
		Default = 0,
		Once = 1,
		Loop = 2
	}

	public class TrackedReference {
		/// <summary>
		/// This stub only checks for null, unlike Unity, where the conversion also gives false once
		/// the native object behind the reference is gone.
		/// </summary>
		public static implicit operator bool(TrackedReference r) {
			return (object)r != null;
		}
	}

	public sealed class AnimationClip : Object {
		// Stand-in only: Unity's clips come from the asset pipeline.
		public AnimationClip(string name, float length) {
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
	}

	public sealed class AnimationState : TrackedReference {
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		// Enabled is the playing flag, as in Unity.
		public bool enabled { get; set; }
		public float weight { get; set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1f;
		public float time { get; set; }
		public WrapMode wrapMode { get; set; }

		public float length {
			get { return clip.length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		AnimationClip defaultClip;
		WrapMode mode;

		public AnimationClip clip {
			get { return defaultClip; }
			set {
				defaultClip = value;
				if (value != null && this[value.name] == null) {
					AddClip(value, value.name);
				}
			}
		}

		// Like Unity, setting it sets every state's wrap mode.
		public WrapMode wrapMode {
			get { return mode; }
			set {
				mode = value;
				foreach (AnimationState s in states) {
					s.wrapMode = value;
				}
			}
		}

		public bool isPlaying {
			get { return states.Exists(s => s.enabled); }
		}

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName) {
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = mode });
		}

		public bool Play() {
			return defaultClip != null && Play(defaultClip.name);
		}

		// Plays the state, stopping the others on its layer; like Unity, one already playing is not rewound.
		public bool Play(string animation) {
			AnimationState state = this[animation];
			if (state == null) {
				return false;
			}
			foreach (AnimationState s in states) {
				if (s != state && s.layer == state.layer) {
					StopState(s);
				}
			}
			if (!state.enabled) {
				state.time = 0f;
			}
			state.enabled = true;
			state.weight = 1f;
			return true;
		}

		// No blending: a cross-fade is a Play.
		public void CrossFade(string animation, float fadeLength) {
			Play(animation);
		}

		public void Stop() {
			foreach (AnimationState s in states) {
				StopState(s);
			}
		}

		public void Stop(string name) {
			AnimationState s = this[name];
			if (s != null) {
				StopState(s);
			}
		}

		static void StopState(AnimationState s) {
			s.enabled = false;
			s.time = 0f;
		}

		public bool IsPlaying(string name) {
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		/// <summary>
		/// Empty in this stub, unlike Unity, which matches the playback speed of the animations on
		/// the layer.
		/// </summary>
		public void SyncLayer(int layer) {
		}

		public IEnumerator GetEnumerator() {
			return states.GetEnumerator();
		}

		protected internal override void EngineUpdate() {
			foreach (AnimationState s in states) {
				if (!s.enabled) {
					continue;
				}
				s.time += Time.deltaTime * s.speed;
				if (s.wrapMode != WrapMode.Loop && s.time >= s.length) {
					StopState(s);
				}
			}
		}
	}
}
