/// <summary>
/// Same layout as BASIC_MONSTER with NONE still at .9, but larger health, magic and gold weights
/// (gold .015 plus .009); all five sum to .959.
/// </summary>
public class TableDefBasicMonsterHard : TableDef
{

    public TableDefBasicMonsterHard() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_MONSTER_HARD;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.NONE, .9);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .02);
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .015);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .015);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .009);
    }
}
