public static class JobScheduler {
	public static bool roadInUse;
	public static bool bossRoadInUse;
}
