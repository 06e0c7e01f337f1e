/// <summary>
/// The world weight type values that the game names.
/// </summary>
public enum WORLD_WEIGHT_TYPE
{
	WALL_EMPTY_RATIO,
	PILLAR_SINGLE_RATIO,
	PILLAR,
	SINGLE,
	HALF_ROOF,
	ROOF,
	WALL,
	FLOOR,
	DECAL_RATIO,
	DECAL,
	HALF_FLOOR,
	SUB_FLOOR,
	NUM_ELITES
}
