/// <summary>
/// Table for BASIC_BOSS: an ORGAN_GENERAL entry at weight 1 and a second at .15, an entry at .1
/// listing both EQUIPMENT_GENERAL and GRIMOIRE_GENERAL, then five GOLD entries (.5, .5, .5, .2, .1,
/// totalling 1.8), one POTION, three HEALTH (1, .4, .22) and one MAGIC entry, each kept as its own
/// entry.
/// </summary>
public class TableDefBasicBoss : TableDef
{

    public TableDefBasicBoss() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_BOSS;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.ORGAN_GENERAL);

        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, .15, ITEM_LIST.ORGAN_GENERAL);

        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, .1, ITEM_LIST.EQUIPMENT_GENERAL,ITEM_LIST.GRIMOIRE_GENERAL);
        
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .5);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);

        _addWeight(TABLE_WEIGHT_TYPE.POTION, .25);

        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, 1);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .4);

        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .22);

        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .22);
    }
}
