/// <summary>
/// The key under which PlayerPrefs and the leaderboards store a value: the name itself.
/// </summary>
public static class Key {
	public static string Make(string name) {
		return name;
	}
}
