/// <summary>
/// Modes the interface can be in; PLAYING is 0, the default.
/// </summary>
public enum InterfaceState {
	PLAYING,
	MENU,
	ANIMATING,
	TUTORIAL
}
