public static class FuneralScheduler {
	public static void ScheduleFuneral(Job job) {
	}

	public static void ScheduleBossFuneral() {
	}

	public static void NotifyDone(CarPath path) {
	}

	public static void ClearSchedule() {
	}
}
