/// <summary>
/// Table for ENDLESS_BOSS holding a single entry: the ENDLESS_BOSS item list at weight 1, with no
/// gold, health or potion entries.
/// </summary>
public class TableDefEndlessBoss : TableDef
{

    public TableDefEndlessBoss() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.ENDLESS_BOSS;
    }

    protected override void _initWeights()
    {

        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.ENDLESS_BOSS);
    }
}
