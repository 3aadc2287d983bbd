/// <summary>
/// None is first: a monster without a power-up holds the default value.
/// </summary>
public enum PowerUpType {
	None,
	CriticalHit,
	TriplePoints,
	TripleBucks,
	SlowMotion,
	OfficeVault
}
