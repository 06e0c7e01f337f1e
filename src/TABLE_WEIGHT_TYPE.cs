/// <summary>
/// The table weight type values that the game names.
/// </summary>
public enum TABLE_WEIGHT_TYPE
{
	NONE,
	ITEM_LIST,
	POTION,
	GOLD,
	HEALTH,
	MAGIC,
	DROP_TABLE
}
