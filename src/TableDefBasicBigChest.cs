/// <summary>
/// Table for BASIC_BIGCHEST: one EQUIPMENT_GENERAL item-list entry at weight 1, plus potion, gold,
/// health and magic entries; repeated GOLD and HEALTH calls add separate entries (five gold
/// totalling .7, three health totalling .4), not one merged weight.
/// </summary>
public class TableDefBasicBigChest:TableDef
{

    public TableDefBasicBigChest() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_BIGCHEST;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1,ITEM_LIST.EQUIPMENT_GENERAL);

        _addWeight(TABLE_WEIGHT_TYPE.POTION, .25);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .2);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, .1);

        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .2);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, .008);
    }
}
