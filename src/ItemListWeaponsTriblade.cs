/// <summary>
/// Same shape as the crossblade list, but registers the six triblade items under WEAPONS_TRIBLADES,
/// and forceDropLockedItems also returns true here.
/// </summary>
public class ItemListWeaponsTriblade : ItemList
{
    public ItemListWeaponsTriblade() : base(
        ITEM.EQUIP_WEAPON_HELLSTEEL_TRIBLADE,
        ITEM.EQUIP_WEAPON_ANGEL_STEEL_TRIBLADE,
        ITEM.EQUIP_WEAPON_EMERALD_TRIBLADE,
        ITEM.EQUIP_WEAPON_GOLDEN_TRIBLADE,
        ITEM.EQUIP_WEAPON_RUBY_TRIBLADE,
        ITEM.EQUIP_WEAPON_WARPSTEEL_TRIBLADE)
    {
    }
    
    public override ITEM_LIST id()
    {
        return ITEM_LIST.WEAPONS_TRIBLADES;
    }

    public override bool forceDropLockedItems()
    {
        return true;
    }
}
