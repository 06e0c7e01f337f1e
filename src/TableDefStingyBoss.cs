/*
 * Builds the STINGY_BOSS drop table. It mixes an organ item list, gold, a potion, health and magic
 * across 11 entries whose weights sum to 5.
 */
using UnityEngine;

public class TableDefStingyBoss : TableDef {

	// Use this for initialization
	public TableDefStingyBoss() {
	}
	
	public override DROP_TABLE id() {
		return DROP_TABLE.STINGY_BOSS;
	}

	protected override void _initWeights()
	{
		_addWeight(TABLE_WEIGHT_TYPE.ITEM_LIST, 1, ITEM_LIST.ORGAN_GENERAL);
		// The five gold entries total 1.8, and the three health entries below total 1.75.
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.2);
		_addWeight(TABLE_WEIGHT_TYPE.GOLD, 0.1);
		_addWeight(TABLE_WEIGHT_TYPE.POTION, 0.25f);
		_addWeight(TABLE_WEIGHT_TYPE.HEALTH, 1);
		_addWeight(TABLE_WEIGHT_TYPE.HEALTH, 0.5f);
		_addWeight(TABLE_WEIGHT_TYPE.HEALTH, 0.25f);
		_addWeight(TABLE_WEIGHT_TYPE.MAGIC, 0.2);
	}

}
