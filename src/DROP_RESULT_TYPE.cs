/// <summary>
/// The drop result type values that the game names.
/// </summary>
public enum DROP_RESULT_TYPE
{
	ITEM,
	POTION,
	GOLD,
	HEALTH,
	MAGIC
}
