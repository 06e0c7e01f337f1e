/// <summary>
/// The tile types values that the game names.
/// </summary>
public enum TILE_TYPES
{
	ROOF,
	FLOOR,
	ROOF_TOP_EDGE,
	WALL,
	FLOOR_HALF,
	SUB_FLOOR,
	EMPTY
}
