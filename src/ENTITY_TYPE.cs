/// <summary>
/// The entity type values that the game names.
/// </summary>
public enum ENTITY_TYPE
{
	NON_TRACKED,
	ENEMY,
	PLAYER,
	COLLISION
}
