/// <summary>
/// Baron Grek's own drop: his greatweapon.
/// </summary>
public class ItemListEliteBaronGrek : ItemList
{
    public ItemListEliteBaronGrek() : base(
        ITEM.EQUIP_WEAPON_BARON_GREK_GREATWEAPON)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_BARON_GREK;
    }
}
