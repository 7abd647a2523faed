// Stand-in for Unity's Debug: log lines go to the host.
namespace UnityEngine {
	public sealed class Debug {
		public static void Log(object message) {
			Host.Log("log: ", message);
		}

		public static void Log(object message, Object context) {
			Log(message);
		}

		public static void LogWarning(object message) {
			Host.Log("warning: ", message);
		}

		public static void LogWarning(object message, Object context) {
			LogWarning(message);
		}

		public static void LogError(object message) {
			Host.Log("error: ", message);
		}

		public static void LogError(object message, Object context) {
			LogError(message);
		}

		/// <summary>
		/// Draws nothing in this stub; Unity shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) {
		}
	}
}
