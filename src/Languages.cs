// Values of Localization.Language: German word forms load for 0, French formatting is used for 2.
public static class Languages {
	public const int German = 0;
	public const int French = 2;
}
