/*
 * Weighted drop entry that pairs a type and chance with lists of drop tables and items. Null lists
 * are replaced with empty arrays, so callers can loop over them without null checks.
 */
using UnityEngine; using System.Collections;

public class WeightDef {
	public TABLE_WEIGHT_TYPE type;
	public double chance;

	public DROP_TABLE[] tables;
	public ITEM_LIST[] items;

	public WeightDef( TABLE_WEIGHT_TYPE pType, double pChance, DROP_TABLE[] pTables, ITEM_LIST[] pItems ) {
		type = pType;
		chance = pChance;

		if( pTables == null ) {
			pTables = new DROP_TABLE[0];
		}
		tables = pTables;

		if( pItems == null ) {
			pItems = new ITEM_LIST[0];
		}
		items = pItems;
	}
}
