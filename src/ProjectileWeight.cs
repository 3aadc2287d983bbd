/// <summary>
/// Three weight classes; Light is first, so it is the default value.
/// </summary>
public enum ProjectileWeight {
	Light,
	Medium,
	Heavy
}
