/// <summary>
/// The death proc values that the game names.
/// </summary>
public enum DEATH_PROC
{
	NONE,
	EXPLODE_PLAGUE
}
