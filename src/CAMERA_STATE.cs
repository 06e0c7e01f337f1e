/// <summary>
/// The camera state values that the game names.
/// </summary>
public enum CAMERA_STATE
{
	FOLLOW_PLAYER,
	OVERRIDE
}
