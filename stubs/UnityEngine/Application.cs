// Stand-in for Unity's Application: data paths set by the host, level loading and quitting recorded for it.
namespace UnityEngine {
	public sealed class Application {
		public static string dataPath { get; internal set; }
		public static string persistentDataPath { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static bool isEditor {
			get { return false; }
		}

		public static bool isPlaying {
			get { return true; }
		}

		// The host loads the level at the end of the frame.
		public static void LoadLevel(string name) {
			Host.pendingLevel = name;
		}

		public static void Quit() {
			Host.QuitRequested = true;
		}
	}
}
