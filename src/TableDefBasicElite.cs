/// <summary>
/// Table for BASIC_ELITE, holding only potion, health, magic and gold entries; the four GOLD
/// entries (1, .5, .5, .5) come last and total 2.5. Several elite tables nest this one.
/// </summary>
public class TableDefBasicElite : TableDef
{

    public TableDefBasicElite() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_ELITE;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.POTION, .3);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);

    }
}
