/// <summary>
/// Elite table that nests BASIC_ELITE at weight 1 and adds its own ELITE_BARON_GREK item list at
/// weight 3, three times the nested entry.
/// </summary>
public class TableDefEliteBaronGrek : TableDef
{

    public TableDefEliteBaronGrek() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.ELITE_BARON_GREK;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.DROP_TABLE, 1, DROP_TABLE.BASIC_ELITE);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 3, ITEM_LIST.ELITE_BARON_GREK);
    }
}
