/// <summary>
/// The world state values that the game names.
/// </summary>
public enum WORLD_STATE
{
	CURRENT,
	CALC,
	VISITED,
	UPCOMING,
	_STATE_INITIALIZING,
	_STATE_GAMEPLAY
}
