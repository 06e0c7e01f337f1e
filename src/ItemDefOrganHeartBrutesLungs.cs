/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 to DAMAGE_PERCENT through _addStat. It
/// reports weight 5.0, sets its own item id and sprite, and does not override unlockRequirement.
/// </summary>
public class ItemDefOrganHeartBrutesLungs : ItemDef
{
    public ItemDefOrganHeartBrutesLungs()
    {
        this._addStat(CHARACTER_STAT.DAMAGE_PERCENT, 1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_BRUTES_LUNGS;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_35;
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
