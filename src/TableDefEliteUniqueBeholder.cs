/// <summary>
/// Elite table nesting BASIC_ELITE at weight 1; its ELITE_UNIQUE_BEHOLDER item list gets weight 4,
/// the highest list weight among the elite tables, shared with the deep-one table.
/// </summary>
public class TableDefEliteUniqueBeholder : TableDef
{

    public TableDefEliteUniqueBeholder() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.ELITE_UNIQUE_BEHOLDER;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.DROP_TABLE, 1, DROP_TABLE.BASIC_ELITE);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 4, ITEM_LIST.ELITE_UNIQUE_BEHOLDER);
    }
}
