// Stand-in for Unity's Screen and Resolution: a window size the game can set; it starts at 1024x768.
namespace UnityEngine {
	public struct Resolution {
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen {
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static Resolution currentResolution { get; private set; } = R(1024, 768);
		// A fixed plain list of modes, all at 60 Hz.
		public static Resolution[] resolutions { get { return new[] { R(800, 600), R(1024, 768), R(1280, 720), R(1920, 1080) }; } }

		static Resolution R(int w, int h) { return new Resolution { width = w, height = h, refreshRate = 60 }; }

		public static void SetResolution(int width, int height, bool fullscreen) { SetResolution(width, height, fullscreen, 60); }
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) {
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
			currentResolution = new Resolution { width = width, height = height, refreshRate = preferredRefreshRate };
		}
	}
}
