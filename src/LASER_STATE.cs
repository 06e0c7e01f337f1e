/// <summary>
/// Laser kinds: NONE, one enemy laser, and three player laser sizes.
/// </summary>
public enum LASER_STATE
{
    NONE,
    ENEMY_LASER,
    PLAYER_LASER_SMALL,
    PLAYER_LASER_BIG,
    PLAYER_LASER_HUGE
}
