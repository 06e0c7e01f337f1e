/// <summary>
/// The grey gug's own drop: its stomach.
/// </summary>
public class ItemListEliteGreyGug : ItemList
{
    public ItemListEliteGreyGug() : base(
        ITEM.ORGAN_GUTS_BRUTAL_GUG_STOMACH)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_GREY_GUG;
    }
}
