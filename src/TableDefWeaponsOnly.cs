/*
 * Builds the ONLY_WEAPONS drop table from three weapon item lists weighted 6, 3 and 1. That is a
 * 6:3:1 ratio over a total weight of 10.
 */
using UnityEngine;

public class TableDefWeaponsOnly : TableDef {

	// Use this for initialization
	public TableDefWeaponsOnly() {
	}
	
	public override DROP_TABLE id() {
		return DROP_TABLE.ONLY_WEAPONS;
	}

	protected override void _initWeights()
	{
		_addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 6, ITEM_LIST.WEAPONS_COMMON);
		_addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 3, ITEM_LIST.WEAPONS_CROSSBLADES);
		_addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.WEAPONS_TRIBLADES);
	}

}
