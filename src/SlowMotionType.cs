/// <summary>
/// Two kinds of slow motion; PowerUp is first, so it is the default.
/// </summary>
public enum SlowMotionType {
	PowerUp,
	Boss
}
