/// <summary>
/// Drop table identified as ONLY_ITEM that registers one ITEM_LIST weight of 1.0, whose list names
/// EQUIPMENT_GENERAL twice and ORGAN_GENERAL once.
/// </summary>
public class TableDefItemOnly : TableDef
{
  public override DROP_TABLE id()
  {
    return DROP_TABLE.ONLY_ITEM;
  }

  protected override void _initWeights()
  {
    _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1.0, new ITEM_LIST[] {
                           ITEM_LIST.EQUIPMENT_GENERAL, 
                           ITEM_LIST.EQUIPMENT_GENERAL,
                           ITEM_LIST.ORGAN_GENERAL });
  }
}
