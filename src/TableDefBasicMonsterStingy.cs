/// <summary>
/// Same layout as BASIC_MONSTER with NONE at .9 but smaller weights: health .012, magic .004, gold
/// .008 and .004, for a total of .928.
/// </summary>
public class TableDefBasicMonsterStingy : TableDef
{

    public TableDefBasicMonsterStingy() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_MONSTER_STINGY;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.NONE, .9);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .012);
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .004);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .008);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .004);
    }
}
