/// <summary>
/// The layer values that the game names.
/// </summary>
public enum LAYER
{
	PLAYER_BEHIND,
	PLAYER_HUD_ABOVE,
	GAME_STATIC
}
