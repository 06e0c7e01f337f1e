/// <summary>
/// Elite table: BASIC_ELITE nested at weight 1 beside the ELITE_GREY_GUG item list at weight 3, the
/// same layout as the Baron Grek table.
/// </summary>
public class TableDefEliteGreyGug : TableDef
{

    public TableDefEliteGreyGug() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.ELITE_GREY_GUG;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.DROP_TABLE, 1, DROP_TABLE.BASIC_ELITE);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 3, ITEM_LIST.ELITE_GREY_GUG);
    }
}
