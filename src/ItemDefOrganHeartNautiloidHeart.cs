/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 to HP_MAX and 1 to FIRE_SPEED through
/// _addStat, with no negative entry. It weighs 5.0 and is gated by its own unlock entry.
/// </summary>
public class ItemDefOrganHeartNautiloidHeart : ItemDef
{
    public ItemDefOrganHeartNautiloidHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_NAUTILOID_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_49;
    }

    public override double weight()
    {
        return 5.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }

    public override UNLOCK unlockRequirement()
    {
        return UNLOCK.ORGAN_HEART_NAUTILOID_HEART;
    }
}
