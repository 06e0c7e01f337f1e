/// <summary>
/// The unique deep one's own drop: its bubble blaster.
/// </summary>
public class ItemListEliteUniqueDeepOne : ItemList
{
    public ItemListEliteUniqueDeepOne() : base(
        ITEM.EQUIP_WEAPON_DEEP_ONE_BUBBLE_BLASTER)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_UNIQUE_DEEP_ONE;
    }
}
