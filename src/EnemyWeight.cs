/// <summary>
/// One enemy type of a world. Tier 0 enemies are always in the pool, while a world picks one tier 2
/// and up to two tier 1 types a level. A maxAllowed of -1 means no cap; an eliteWeight of 0 means
/// the type is never an elite.
/// </summary>
public class EnemyWeight
{
	/// <summary>
	/// Cost taken from the level's enemy points by each enemy of this type.
	/// </summary>
	public const int DEFAULT_POINT_VALUE = 10;

	public ENEMY_TYPE	enemyType;
	public int			weight;
	public int			tier;
	public int			maxAllowed;
	public int			minLevel;
	public int			eliteWeight;
	public int			pointValue;
	public int			minDesecrationLevel;
	public UNLOCK		requiredUnlock;
	public FLAG			customFlagBlacklist;

	/// <summary>
	/// pMaxAllowed caps the type's count in one level; pMinLevel is the first depth in the world
	/// (0 based) where it appears.
	/// </summary>
	public EnemyWeight( ENEMY_TYPE pType, int pWeight, int pTier, int pMaxAllowed, int pMinLevel, int pEliteWeight )
	{
		enemyType = pType;
		weight = pWeight;
		tier = pTier;
		maxAllowed = pMaxAllowed;
		minLevel = pMinLevel;
		eliteWeight = pEliteWeight;

		pointValue = DEFAULT_POINT_VALUE;
		minDesecrationLevel = 0;
		requiredUnlock = UNLOCK.NONE;
		customFlagBlacklist = FLAG.NONE;
	}
}
