/// <summary>
/// Pickup kinds, with NONE as the zero default followed by five types.
/// </summary>
public enum PICKUP_TYPE
{
    NONE,
    POTION,
    DROP,
    SOULS,
    HEALTH,
    MONSTERXP
}
