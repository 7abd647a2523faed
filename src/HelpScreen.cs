// The help screen's record of the player having been through a funeral's report.
public static class HelpScreen {
	public static int touches;

	public static void Touch() {
		touches++;
	}
}
