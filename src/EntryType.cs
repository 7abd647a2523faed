/// <summary>
/// Entry kinds; with no values given, each case's number is its position, NoGrave being 0.
/// </summary>
public enum EntryType {
	NoGrave,
	NotExpensiveEnough,
	CantReach,
	MagicItem,
	LikeSatisfied,
	DislikeUnsatisfied,
	Zombies,
	NiceThing,
	But
}
