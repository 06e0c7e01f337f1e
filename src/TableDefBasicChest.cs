/// <summary>
/// Table for BASIC_CHEST, with no item-list or nested-table entries: six GOLD entries (.3, .2, .2,
/// .2, .1, .1, summing to 1.1), one POTION at .2 and four HEALTH entries summing to .8.
/// </summary>
public class TableDefBasicChest : TableDef
{

    public TableDefBasicChest() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_CHEST;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .3);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);

        _addWeight(TABLE_WEIGHT_TYPE.POTION, .2);

        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .3);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .3);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
    }
}
