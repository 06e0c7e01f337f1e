/// <summary>
/// Drop table identified as FORGE_INFERNAL that weights the crossblade weapon list at 3.0 against
/// 1.0 for triblades.
/// </summary>
public class TableDefForgeInfernal : TableDef
{
  public override DROP_TABLE id()
  {
    return DROP_TABLE.FORGE_INFERNAL;
  }

  protected override void _initWeights()
  {
    _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 3.0, new ITEM_LIST[] { ITEM_LIST.WEAPONS_CROSSBLADES });
    _addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1.0, new ITEM_LIST[] { ITEM_LIST.WEAPONS_TRIBLADES });
  }
}
