/// <summary>
/// One character profile shown by LoreManager: name, photo sprite name and description.
/// </summary>
public class MonsterLore {
	public string name;
	public string photo;
	public string description;

	public MonsterLore(string name_, string photo_, string description_) {
		name = name_;
		photo = photo_;
		description = description_;
	}
}
