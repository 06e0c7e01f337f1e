/// <summary>
/// The world state values that the game names.
/// </summary>
public enum WORLD_STATE
{
	_STATE_INITIALIZING,
	_STATE_GAMEPLAY
}
