/// <summary>
/// Table for BASIC_MONSTER: a NONE entry at .9 beside small health, magic and two gold entries (.01
/// and .005, .015 combined); all five weights sum to .938.
/// </summary>
public class TableDefBasicMonster : TableDef
{

    public TableDefBasicMonster() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_MONSTER;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.NONE, .9);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .015);
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .008);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .01);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .005);
    }
}
