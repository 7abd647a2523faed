/// <summary>
/// The screens the title menu can show; LoaderScene starts it at Closed.
/// </summary>
public enum MenuMode {
	Closed,
	ChooseProfile,
	ChooseGraveyard,
	EnterProfileName,
	EnterGraveyardName,
	SelectDifficulty,
	ConfirmDeleteProfile,
	ConfirmDeleteGraveyard,
	PleaseWait,
	Leaderboards,
	Credits,
	Options,
	QuitConfirmation
}
