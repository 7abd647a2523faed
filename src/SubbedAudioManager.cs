public static class SubbedAudioManager {
	public static void Play(SubbedAudioClip clip) {
	}

	public static void PrematureStop() {
	}
}
