/// <summary>
/// Defines a heart-slot organ whose constructor registers four stat entries through _addStat: plus
/// 1 HP_MAX and plus 2.5 DAMAGE, offset by minus 1 to both MOVE_SPEED and FIRE_SPEED. It weighs 5.0
/// and is gated by its own unlock entry.
/// </summary>
public class ItemDefOrganHeartCausticHeart : ItemDef
{
    public ItemDefOrganHeartCausticHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, 2.5f, false);
        this._addStat(CHARACTER_STAT.MOVE_SPEED, -1f, false);
        this._addStat(CHARACTER_STAT.FIRE_SPEED, -1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_CAUSTIC_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_50;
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
        return UNLOCK.ORGAN_HEART_CAUSTIC_HEART;
    }
}
