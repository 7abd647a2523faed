/// <summary>
/// Holds whether music plays; SystemMenu.SetAudio writes it.
/// </summary>
public static class AudioSettings {
	public static bool musicEnabled = true;
}
