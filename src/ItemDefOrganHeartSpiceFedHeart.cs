/// <summary>
/// Defines a heart-slot organ whose constructor adds 2 to HP_MAX through _addStat and pays for it
/// with two penalties: minus 3 to MAGIC_REGEN and minus 1 to MOVE_SPEED. It weighs 5.0 and is gated
/// by its own unlock entry.
/// </summary>
public class ItemDefOrganHeartSpiceFedHeart : ItemDef
{
    public ItemDefOrganHeartSpiceFedHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 2f, false);
        this._addStat(CHARACTER_STAT.MAGIC_REGEN, -3f, false);
        this._addStat(CHARACTER_STAT.MOVE_SPEED, -1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_SPICE_FED_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_46;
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
        return UNLOCK.ORGAN_HEART_SPICE_FED_HEART;
    }
}
