/// <summary>
/// Two states of a screen message; ready is first, so the default.
/// </summary>
public enum ScreenMessageState {
	ready,
	showing
}
