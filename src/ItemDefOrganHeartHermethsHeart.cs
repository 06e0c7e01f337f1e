/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 to HP_MAX through _addStat. It reports
/// weight 8.0 and does not override unlockRequirement.
/// </summary>
public class ItemDefOrganHeartHermethsHeart : ItemDef
{
    public ItemDefOrganHeartHermethsHeart()
    {
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_HERMETHS_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_39;
    }

    public override double weight()
    {
        return 8.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }
}
