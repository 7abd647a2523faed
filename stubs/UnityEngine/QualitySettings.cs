// Stand-in for Unity's QualitySettings: three named levels and the current one.
namespace UnityEngine {
	public static class QualitySettings {
		static int level;

		public static string[] names {
			get { return new string[] { "Good", "Better", "Best" }; }
		}

		public static int GetQualityLevel() {
			return level;
		}

		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) {
			level = index;
		}
	}
}
