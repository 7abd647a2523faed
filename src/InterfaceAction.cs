/// <summary>
/// Actions the interface responds to; each case's number is its position.
/// </summary>
public enum InterfaceAction {
	MENUOPEN,
	MENUCLOSE,
	MOVEMENT,
	SHOWGAMEGUI,
	TOOLS
}
