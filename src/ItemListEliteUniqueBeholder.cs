/// <summary>
/// The unique beholder's own drop: its beam.
/// </summary>
public class ItemListEliteUniqueBeholder : ItemList
{
    public ItemListEliteUniqueBeholder() : base(
        ITEM.EQUIP_WEAPON_BEHOLDERS_BEAM)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_UNIQUE_BEHOLDER;
    }
}
