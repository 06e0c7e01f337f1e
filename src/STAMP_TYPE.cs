/// <summary>
/// The stamp type values that the game names.
/// </summary>
public enum STAMP_TYPE
{
	FILL,
	START,
	END,
	CHEST,
	SET
}
