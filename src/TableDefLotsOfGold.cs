/*
 * Builds the LOTS_OF_GOLD drop table, in which every entry is gold. It holds 21 entries of weight
 * 1 and 9 of weight 0.5, so 30 entries with a combined weight of 25.5.
 */
using UnityEngine;

public class TableDefLotsOfGold : TableDef {

	// Use this for initialization
	public TableDefLotsOfGold() {
	}
	
	public override DROP_TABLE id() {
		return DROP_TABLE.LOTS_OF_GOLD;
	}

	/// <summary>
	/// The calls differ only in weight, so the order within each group does not change the totals.
	/// The first group gives 21 × 1 = 21.
	/// </summary>
	protected override void _initWeights()
	{
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 1);
		
		// The second group gives 9 × 0.5 = 4.5. Removing one line here lowers the gold total by
		// 0.5.
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
	}

}
