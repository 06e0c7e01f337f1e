/// <summary>
/// The fire style values that the game names.
/// </summary>
public enum FIRE_STYLE
{
	NONE,
	SHOTGUN,
	SPRAY,
	BURST_TRIPLE,
	SLOW,
	CIRCLE,
	LASER
}
