// Saved by name (Job.SaveToXml), so members may be added but not renamed.
public enum JobState {
	New,
	Accepted,
	Assigned,
	FuneralStart,
	Buried,
	Finished,
	Rejected
}
