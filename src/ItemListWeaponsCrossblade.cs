/// <summary>
/// Defines the WEAPONS_CROSSBLADES item list: the constructor hands six crossblade items to the
/// ItemList base, id names the list, and forceDropLockedItems returns true for it.
/// </summary>
public class ItemListWeaponsCrossblade : ItemList
{
    public ItemListWeaponsCrossblade() : base(
        ITEM.EQUIP_WEAPON_HELLSTEEL_CROSSBLADE,
        ITEM.EQUIP_WEAPON_ANGEL_STEEL_CROSSBLADE,
        ITEM.EQUIP_WEAPON_EMERALD_CROSSBLADE,
        ITEM.EQUIP_WEAPON_GOLDEN_CROSSBLADE,
        ITEM.EQUIP_WEAPON_RUBY_CROSSBLADE,
        ITEM.EQUIP_WEAPON_WARPSTEEL_CROSSBLADE)
    {
    }
    
    public override ITEM_LIST id()
    {
        return ITEM_LIST.WEAPONS_CROSSBLADES;
    }

    public override bool forceDropLockedItems()
    {
        return true;
    }
}
