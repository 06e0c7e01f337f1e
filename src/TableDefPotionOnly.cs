/*
 * Builds the ONLY_POTION drop table with a single potion entry at weight 1, so potion is its only
 * entry type.
 */
using UnityEngine;

public class TableDefPotionOnly : TableDef {

	// Use this for initialization
	public TableDefPotionOnly() {
	}
	
	public override DROP_TABLE id() {
		return DROP_TABLE.ONLY_POTION;
	}

	protected override void _initWeights()
	{
		_addWeight(TABLE_WEIGHT_TYPE.POTION, 1);
	}

}
