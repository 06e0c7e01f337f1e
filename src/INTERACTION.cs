/// <summary>
/// Interaction kinds; NONE is zero, followed by eleven effects such as DAMAGE and KNOCKBACK.
/// </summary>
public enum INTERACTION
{
    NONE,

    DAMAGE,
    DAMAGE_NO_IMPACT,
    POTION,
    DROP,
    KILL_COUNT,
    FIXTURE,
    GOLD,
    HEALTH,
    MAGIC,
    STATUS,
    KNOCKBACK
}
