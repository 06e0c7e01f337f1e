/// <summary>
/// Defines a heart-slot organ whose constructor registers three stat entries through _addStat: plus
/// 1 HP_MAX and plus 1 FIRE_SPEED, offset by minus 1 DAMAGE. It reports weight 5.0 and is gated by
/// its own unlock entry.
/// </summary>
public class ItemDefOrganHeartMandirasHeart : ItemDef
{
    public ItemDefOrganHeartMandirasHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 1f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, -1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_MANDIRAS_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_44;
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
        return UNLOCK.ORGAN_HEART_MANDIRAS_HEART;
    }
}
