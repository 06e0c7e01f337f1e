/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 to HP_MAX and 2 to BOOST_ICE through
/// _addStat, offset by minus 1 MOVE_SPEED. It reports weight 5.0 and is gated by its own unlock
/// entry.
/// </summary>
public class ItemDefOrganHeartSnailHeart : ItemDef
{
    public ItemDefOrganHeartSnailHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
        this._addStat(CHARACTER_STAT.BOOST_ICE, 2f, false);
        this._addStat(CHARACTER_STAT.MOVE_SPEED, -1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_SNAIL_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_07;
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
        return UNLOCK.ORGAN_HEART_SNAIL_HEART;
    }
}
