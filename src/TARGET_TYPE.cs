/// <summary>
/// The target type values that the game names.
/// </summary>
public enum TARGET_TYPE
{
	NONE,
	PLAYER,
	ENEMY
}
