/// <summary>
/// Drop table identified as ONLY_HEALTH that registers two equal HEALTH weights of 1.0 and no item
/// lists.
/// </summary>
public class TableDefHealthOnly : TableDef
{
  public override DROP_TABLE id()
  {
    return DROP_TABLE.ONLY_HEALTH;
  }

  protected override void _initWeights()
  {
    _addWeight(TABLE_WEIGHT_TYPE.HEALTH, 1.0);
    _addWeight(TABLE_WEIGHT_TYPE.HEALTH, 1.0);
  }
}
