public static class Value {
	public static int ScoreGrave(Grave grave, Job job) {
		return 0;
	}

	public static int ScoreGraveNearby(bool overlap, Job job) {
		return 0;
	}

	public static int ScoreItem(SquareItemType type, Job job) {
		return 0;
	}

	public static int ScorePathNearby(int path, Job job) {
		return 0;
	}
}
