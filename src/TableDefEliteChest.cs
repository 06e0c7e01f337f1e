/// <summary>
/// Table reported as BASIC_ELITECHEST. Three item-list entries (1, 1, .5) each list
/// EQUIPMENT_GENERAL, ORGAN_GENERAL and GRIMOIRE_GENERAL together; then come three POTION entries
/// at .25, seven GOLD entries at 1, HEALTH at .5, .1 and .1, and MAGIC at .1, written as 1*.1.
/// Every call adds a separate entry, so weights ends up with 17 elements.
/// </summary>
public class TableDefEliteChest : TableDef
{

    public TableDefEliteChest() : base()
    {
    }

    public override DROP_TABLE id()
    {
        return DROP_TABLE.BASIC_ELITECHEST;
    }

    protected override void _initWeights()
    {
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.EQUIPMENT_GENERAL, ITEM_LIST.ORGAN_GENERAL,ITEM_LIST.GRIMOIRE_GENERAL);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.EQUIPMENT_GENERAL, ITEM_LIST.ORGAN_GENERAL, ITEM_LIST.GRIMOIRE_GENERAL);
        _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, .5, ITEM_LIST.EQUIPMENT_GENERAL, ITEM_LIST.ORGAN_GENERAL, ITEM_LIST.GRIMOIRE_GENERAL);

        _addWeight(TABLE_WEIGHT_TYPE.POTION, .25);
        _addWeight(TABLE_WEIGHT_TYPE.POTION, .25);
        _addWeight(TABLE_WEIGHT_TYPE.POTION, .25);

        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
        _addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);

        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .5);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        _addWeight(TABLE_WEIGHT_TYPE.HEALTH, .1);
        _addWeight(TABLE_WEIGHT_TYPE.MAGIC, 1*.1);
    }
}
