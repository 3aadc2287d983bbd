/// <summary>
/// The chill items; None (first) when the player holds none.
/// </summary>
public enum Chill {
	None,
	Pill,
	Tablet,
	Shot
}
