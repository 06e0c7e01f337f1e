/// <summary>
/// The starchild eyes that starchild elites drop.
/// </summary>
public class ItemListEliteStarchildEyes : ItemList
{
    /// <summary>
    /// Seven eyes go to the base params array as the list's items; forceDropLockedItems isn't
    /// overridden, so a locked eye still doesn't drop.
    /// </summary>
    public ItemListEliteStarchildEyes() : base(
        ITEM.ORGAN_BRAIN_CYAN_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_GOLDEN_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_MAGENTA_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_ROYAL_BLUE_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_RUDDY_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_VIRIDIAN_STARCHILD_EYE,
        ITEM.ORGAN_BRAIN_STARCHILD_THIRD_EYE)
    {
    }

    /// <summary>
    /// Replaces the base NONE id with this list's own ITEM_LIST value.
    /// </summary>
    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_STARCHILD_EYES;
    }
}
