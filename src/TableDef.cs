/*
 * Builds a drop table's weights once, at construction: a subclass overrides _initWeights to call
 * the _addWeight overloads, each appending one WeightDef that holds item lists, nested drop tables
 * or neither (the unused ones null), and the constructor then copies that list into the weights
 * array.
 */
using System.Collections.Generic;

public class TableDef
{

    public WeightDef[] weights;

    private List<WeightDef> _tempWeights;

    public TableDef()
    {
        _tempWeights = new List<WeightDef>();
        // This virtual call runs before any subclass constructor body has run.
        _initWeights();

        weights = _tempWeights.ToArray();
    }

    public virtual DROP_TABLE id()
    {
        return DROP_TABLE.NONE;
    }

    protected virtual void _initWeights()
    {
    }

    protected void _addWeight(TABLE_WEIGHT_TYPE pType, double pChance)
    {
        _tempWeights.Add(new WeightDef(pType, pChance, null, null));
    }

    protected void _addWeight(TABLE_WEIGHT_TYPE pType, double pChance,params ITEM_LIST[] pList)
    {

        _tempWeights.Add(new WeightDef(pType, pChance, null, pList));
    }

    protected void _addWeight(TABLE_WEIGHT_TYPE pType, double pChance, params DROP_TABLE[] pTable)
    {

        _tempWeights.Add(new WeightDef(pType, pChance, pTable,null));
    }
}
