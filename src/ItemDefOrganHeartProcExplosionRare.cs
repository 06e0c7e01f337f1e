/// <summary>
/// Defines a heart-slot organ that attaches an AbilityDataPassiveProcExplosionRare, built with the
/// argument 12, through _addAbil. It reports weight 4.0.
/// </summary>
public class ItemDefOrganHeartProcExplosionRare : ItemDef
{
    public ItemDefOrganHeartProcExplosionRare()
    {
        this._addAbil(new AbilityDataPassiveProcExplosionRare(12), false);
    }

    public override ITEM id()
    {
        return ITEM.NONE;
    }

    public override SPRITE sprite()
    {
        return SPRITE.fpo_pickup;
    }

    public override double weight()
    {
        return 4.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }
}
