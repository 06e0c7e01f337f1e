/// <summary>
/// The analytics category values that the game names.
/// </summary>
public enum ANALYTICS_CATEGORY
{
	GAMEPLAY,
	FLOW,
	LIBRARY_ITEM_LAUNCH,
	SAVE_GAME
}
