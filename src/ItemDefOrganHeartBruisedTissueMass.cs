/// <summary>
/// Defines a heart-slot organ whose constructor adds 2 to HP_MAX and subtracts 1 from DAMAGE
/// through _addStat, so it trades damage for health. It reports weight 5.0 and is gated by its own
/// unlock entry.
/// </summary>
public class ItemDefOrganHeartBruisedTissueMass : ItemDef
{
    public ItemDefOrganHeartBruisedTissueMass()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 2f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, -1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_BRUISED_TISSUE_MASS;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_12;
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
        return UNLOCK.ORGAN_HEART_BRUISED_TISSUE_MASS;
    }
}
