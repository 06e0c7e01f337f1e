/// <summary>
/// Elite table with no list of its own: it nests BASIC_ELITE at weight 1 and adds ORGAN_GENERAL in
/// place of a dedicated elite list, also at weight 1.
/// </summary>
public class TableDefEliteNoCustomDrop : TableDef
{

    public TableDefEliteNoCustomDrop() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.ELITE_NO_CUSTOM_DROP;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.DROP_TABLE, 1, DROP_TABLE.BASIC_ELITE);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.ORGAN_GENERAL);
    }
}
