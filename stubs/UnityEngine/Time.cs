// Stand-in for Unity's Time: game time advances only with the host's frames.
namespace UnityEngine {
	public sealed class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get; private set; }
		public static int frameCount { get; private set; }

		public static float realtimeSinceStartup {
			get { return time; }
		}

		internal static void Advance(float dt) {
			deltaTime = dt;
			fixedDeltaTime = dt;
			time += dt;
			frameCount++;
		}

		internal static void Reset() {
			time = 0f;
			deltaTime = 0f;
			frameCount = 0;
		}
	}
}
