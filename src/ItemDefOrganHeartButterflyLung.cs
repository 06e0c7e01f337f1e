/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 each to FIRE_SPEED and MOVE_SPEED through
/// _addStat. It reports weight 5.0 and does not override unlockRequirement.
/// </summary>
public class ItemDefOrganHeartButterflyLung : ItemDef
{
    public ItemDefOrganHeartButterflyLung()
    {
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 1f, false);
        this._addStat(CHARACTER_STAT.MOVE_SPEED, 1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_BUTTERFLY_LUNG;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_51;
    }

    public override double weight()
    {
        return 5.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }
}
