/// <summary>
/// The ability type values that the game names.
/// </summary>
public enum ABILITY_TYPE
{
	PASSIVE,
	PERIODIC,
	ACTIVE
}
