/// <summary>
/// Queen Umvorax's own drop: her brain.
/// </summary>
public class ItemListEliteQueenUmvorax : ItemList
{
    public ItemListEliteQueenUmvorax() : base(
        ITEM.ORGAN_BRAIN_QUEEN_UMVORAXS_BRAIN)
    {
    }

    public override ITEM_LIST id()
    {
        return ITEM_LIST.ELITE_QUEEN_UMVORAX;
    }
}
