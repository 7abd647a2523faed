public static class HelpScreen {
	public static void Touch() {
	}
}
