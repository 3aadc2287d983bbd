/// <summary>
/// Two banner states, ready or showing; ready comes first, so it is the default value.
/// </summary>
public enum BannerState {
	ready,
	showing
}
