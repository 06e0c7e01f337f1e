/// <summary>
/// The status type values that the game names.
/// </summary>
public enum STATUS_TYPE
{
	KNOCKBACK,
	FEAR,
	ROOT_ICE,
	SLOW_ICE,
	DOT_ENTROPY,
	DOT_PLAGUE,
	DOT_PLAGUE_WEAK,
	CONFUSE,
	DOT_FIRE
}
