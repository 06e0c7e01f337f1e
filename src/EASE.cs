/// <summary>
/// The ease values that the game names.
/// </summary>
public enum EASE
{
	EASE,
	LINEAR,
	EASE_OUT,
	EASE_IN,
	EASE_BOUNCE_OUT
}
