using System;
using System.Collections.Generic;

/// <summary>
/// Drop tables (TableDef*) and item pools (ItemList*), each found once by its id(). A table is
/// rolled entry by entry: every WeightDef drops once when a draw falls below its chance, so a
/// chance of 1 or more always drops and a table's chances add up to its expected number of drops.
/// </summary>
public class ConstantsDrops
{
	private const string _SEED_SESSION = "drops";
	
	private static ConstantsDrops _instance;
	
	private Dictionary<DROP_TABLE, TableDef> _tables;
	private Dictionary<ITEM_LIST, ItemList> _lists;
	
	public static ConstantsDrops instance {
		get {
			if (_instance == null) _instance = new ConstantsDrops();
			return _instance;
		}
	}
	
	private ConstantsDrops()
	{
		_tables = new Dictionary<DROP_TABLE, TableDef>();
		_lists = new Dictionary<ITEM_LIST, ItemList>();
		
		foreach (Type tClass in typeof(TableDef).Assembly.GetTypes()) {
			if (tClass.IsAbstract) continue;
			
			if (tClass.IsSubclassOf(typeof(TableDef))) {
				TableDef tTable = (TableDef)Activator.CreateInstance(tClass);
				_tables[tTable.id()] = tTable;
			} else if (tClass.IsSubclassOf(typeof(ItemList))) {
				ItemList tList = (ItemList)Activator.CreateInstance(tClass);
				_lists[tList.id()] = tList;
			}
		}
	}
	
	// =========================================================
	//
	// ITEM LISTS
	//
	// =========================================================
	
	/// <summary>
	/// Every item of the pool, dropped or not; empty for a pool with no list.
	/// </summary>
	public ITEM[] getAllDropsForItemList(ITEM_LIST pList)
	{
		ItemList tList;
		if (!_lists.TryGetValue(pList, out tList)) return new ITEM[0];
		return (ITEM[])tList.items.Clone();
	}
	
	/// <summary>
	/// Weighted by each item's weight, among the pool's items that have a definition, have not
	/// dropped this game or in this roll and whose unlock is met (unless the pool forces locked
	/// items). NONE when none is left.
	/// </summary>
	private ITEM _pickItem(ITEM_LIST pList, List<DropResult> pSoFar)
	{
		ItemList tList;
		if (!_lists.TryGetValue(pList, out tList)) return ITEM.NONE;
		
		SolterexCloud.instance.random.startWeight(_SEED_SESSION);
		foreach (ITEM tItem in tList.items) {
			if (!ConstantsItems.instance.hasItemDef(tItem)) continue;
			if (ConstantsPlayer.instance.gameData.hasItemDroppedThisGame(tItem)) continue;
			if (pSoFar.Exists(d => d.type == DROP_RESULT_TYPE.ITEM && d.itemId == (int)tItem)) continue;
			
			ItemDef tDef = ConstantsItems.instance.getItemDef(tItem);
			if (!tList.forceDropLockedItems() && !ConstantsPlayer.instance.slotData.getUnlockStatus(tDef.unlockRequirement())) continue;
			
			SolterexCloud.instance.random.addWeight(tItem, tDef.weight(), _SEED_SESSION);
		}
		
		ITEM tResult = ITEM.NONE;
		if (SolterexCloud.instance.random.getWeightSize(_SEED_SESSION) > 0) {
			tResult = SolterexCloud.instance.random.getWeight<ITEM>(_SEED_SESSION, _SEED_SESSION);
		}
		SolterexCloud.instance.random.endWeight(_SEED_SESSION);
		return tResult;
	}
	
	// =========================================================
	//
	// TABLES
	//
	// =========================================================
	
	/// <summary>
	/// Rolls the table for the entity with unique index pIndex. The draws are seeded by the floor's
	/// drop seed plus the index, so the same entity on the same floor always drops the same.
	/// Luck scales every chance; inside the black-light ray, item chances also grow by the item
	/// find stat. pTrace writes the result to the disk log.
	/// </summary>
	public List<DropResult> getDropsFromTable(DROP_TABLE pTable, bool pInsideRay, int pIndex, bool pTrace)
	{
		SolterexCloud.instance.random.setSeed(_SEED_SESSION, ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DROP_SEED) + pIndex);
		
		List<DropResult> tResult = new List<DropResult>();
		_rollTable(pTable, pInsideRay, tResult);
		
		if (pTrace) {
			ConstantsEvent.instance.writeDiskLog("Drop " + pTable + " #" + pIndex + ":");
			foreach (DropResult tDrop in tResult) {
				ConstantsEvent.instance.writeDiskLog("\t" + tDrop.type + (tDrop.type == DROP_RESULT_TYPE.ITEM ? " " + (ITEM)tDrop.itemId : ""));
			}
		}
		return tResult;
	}
	
	/// <summary>
	/// A DROP_TABLE entry rolls one of its tables, chosen evenly.
	/// </summary>
	private void _rollTable(DROP_TABLE pTable, bool pInsideRay, List<DropResult> pResult)
	{
		// EnemyBase names its two loot tiers NORMAL and ELITE; they roll the basic tables.
		if (pTable == DROP_TABLE.NORMAL) pTable = DROP_TABLE.BASIC_MONSTER;
		if (pTable == DROP_TABLE.ELITE) pTable = DROP_TABLE.BASIC_ELITE;
		
		TableDef tTable;
		if (!_tables.TryGetValue(pTable, out tTable)) return;
		
		DataGame tGame = ConstantsPlayer.instance.gameData;
		float tLuck = tGame.getStatValue(CHARACTER_STAT.LUCK);
		
		foreach (WeightDef tWeight in tTable.weights) {
			double tChance = tWeight.chance * tLuck * _sacredMultiplier(tWeight.type);
			if (pInsideRay && tWeight.type == TABLE_WEIGHT_TYPE.ITEM_LIST) {
				tChance *= 1 + tGame.getStatValue(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND);
			}
			
			if (SolterexCloud.instance.random.randomDouble(_SEED_SESSION) >= tChance) continue;
			
			switch (tWeight.type) {
				case TABLE_WEIGHT_TYPE.GOLD:
					pResult.Add(new DropResult(DROP_RESULT_TYPE.GOLD));
					break;
				case TABLE_WEIGHT_TYPE.HEALTH:
					pResult.Add(new DropResult(DROP_RESULT_TYPE.HEALTH));
					break;
				case TABLE_WEIGHT_TYPE.MAGIC:
					pResult.Add(new DropResult(DROP_RESULT_TYPE.MAGIC));
					break;
				case TABLE_WEIGHT_TYPE.POTION:
					// A real potion, drawn by the potions' weights.
					pResult.Add(new DropResult(DROP_RESULT_TYPE.POTION, (int)ConstantsPotions.instance.getWeightedPotion(_SEED_SESSION)));
					break;
				case TABLE_WEIGHT_TYPE.ITEM_LIST:
					if (tWeight.items.Length == 0) break;
					ITEM tItem = _pickItem(tWeight.items[SolterexCloud.instance.random.getRandomInt(0, tWeight.items.Length - 1, _SEED_SESSION)], pResult);
					if (tItem != ITEM.NONE) pResult.Add(new DropResult(DROP_RESULT_TYPE.ITEM, (int)tItem));
					break;
				case TABLE_WEIGHT_TYPE.DROP_TABLE:
					if (tWeight.tables.Length == 0) break;
					_rollTable(tWeight.tables[SolterexCloud.instance.random.getRandomInt(0, tWeight.tables.Length - 1, _SEED_SESSION)], pInsideRay, pResult);
					break;
			}
		}
	}
	
	/// <summary>
	/// The floor's blessings: more health, potions or gold (x1.5), less health (x0.5), or a little
	/// more of everything (x1.1).
	/// </summary>
	private double _sacredMultiplier(TABLE_WEIGHT_TYPE pType)
	{
		ConstantsGameplay tGameplay = ConstantsGameplay.instance;
		double tMult = tGameplay.hasSacredType(SACRED_TYPE.INCREASE_SLIGHT_ALL_DROP) ? 1.1 : 1;
		
		switch (pType) {
			case TABLE_WEIGHT_TYPE.HEALTH:
				if (tGameplay.hasSacredType(SACRED_TYPE.INCREASE_HEALTH_DROP)) tMult *= 1.5;
				if (tGameplay.hasSacredType(SACRED_TYPE.HEALTH_DROP_DECREASE)) tMult *= 0.5;
				break;
			case TABLE_WEIGHT_TYPE.POTION:
				if (tGameplay.hasSacredType(SACRED_TYPE.INCREASE_POTION_DROP)) tMult *= 1.5;
				break;
			case TABLE_WEIGHT_TYPE.GOLD:
				if (tGameplay.hasSacredType(SACRED_TYPE.INCREASE_MONEY_DROP)) tMult *= 1.5;
				break;
		}
		return tMult;
	}
}
