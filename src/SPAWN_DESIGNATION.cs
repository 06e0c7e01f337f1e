/// <summary>
/// Enemies named by their role in a spawn; the value is the ENEMY_TYPE spawned, so a designation
/// can be cast to ENEMY_TYPE (EnemyUniqueSkeletonQueen's escort).
/// </summary>
public enum SPAWN_DESIGNATION
{
	EXCLUSIVE_SKELETON_MELEE = ENEMY_TYPE.ENEMY_W1_SKELETON,
	EXCLUSIVE_SKELETON_MAGE = ENEMY_TYPE.ENEMY_W6_SKELETON_LICH
}
