/// <summary>
/// The badge state values that the game names.
/// </summary>
public enum BADGE_STATE
{
	NEW,
	HIDDEN,
	LOCKED
}
