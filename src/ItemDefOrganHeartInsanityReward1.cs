/// <summary>
/// Defines a heart-slot organ with a steep trade: its constructor adds 8 to FIRE_SPEED and
/// subtracts 4 from DAMAGE_PERCENT through _addStat. It weighs 8.0, uses the soulreactorheart
/// sprite and is gated by its own unlock entry.
/// </summary>
public class ItemDefOrganHeartInsanityReward1 : ItemDef
{
    public ItemDefOrganHeartInsanityReward1()
    {
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 8f, false);
        this._addStat(CHARACTER_STAT.DAMAGE_PERCENT, -4f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_INSANITY_REWARD_1;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_soulreactorheart;
    }

    public override double weight()
    {
        return 8.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }

    public override UNLOCK unlockRequirement()
    {
        return UNLOCK.ORGAN_HEART_INSANITY_REWARD_1;
    }
}
