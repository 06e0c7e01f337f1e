/// <summary>
/// Defines a heart-slot organ whose constructor adds 1 to DAMAGE_PERCENT through _addStat, the same
/// stat entry as the brute's lungs. It reports the heavier weight of 10.0.
/// </summary>
public class ItemDefOrganHeartModronCore : ItemDef
{
    public ItemDefOrganHeartModronCore()
    {
        this._addStat(CHARACTER_STAT.DAMAGE_PERCENT, 1f, false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_MODRON_CORE;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_modroncore;
    }

    public override double weight()
    {
        return 10.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }
}
