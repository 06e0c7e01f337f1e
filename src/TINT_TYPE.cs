/// <summary>
/// The tint type values that the game names.
/// </summary>
public enum TINT_TYPE
{
	NONE,
	IGNORE,
	CUSTOM,
	SACRED_CYCLE
}
