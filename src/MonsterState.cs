/// <summary>
/// Seated is first: a monster starts in its chair.
/// </summary>
public enum MonsterState {
	Seated,
	GettingUp,
	Standing,
	SittingDown,
	RaisingDecoy,
	DecoyRaised,
	LoweringDecoy,
	Hit,
	HitDecoy
}
