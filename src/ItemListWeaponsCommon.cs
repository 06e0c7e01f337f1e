/// <summary>
/// Defines the WEAPONS_COMMON item list by handing six blade weapons to the ItemList base
/// constructor, and returns false from forceDropLockedItems, unlike the crossblade and triblade
/// lists.
/// </summary>
public class ItemListWeaponsCommon : ItemList
{
    public ItemListWeaponsCommon() : base(
        ITEM.EQUIP_WEAPON_ACHAMIANS_HELLBLADE,
        ITEM.EQUIP_WEAPON_ANGEL_STEEL_BLADE,
        ITEM.EQUIP_WEAPON_EMERALD_MACHETE,
        ITEM.EQUIP_WEAPON_GOLDEN_GLADIUS,
        ITEM.EQUIP_WEAPON_RUBY_SCIMITAR,
        ITEM.EQUIP_WEAPON_WARPSTEEL_BLADE)
    {
    }
    
    public override ITEM_LIST id()
    {
        return ITEM_LIST.WEAPONS_COMMON;
    }
    
    public override bool forceDropLockedItems()
    {
        return false;
    }
}
