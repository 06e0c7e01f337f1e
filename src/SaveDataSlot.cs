/*
 * Holds per-slot progress (name, default skin, play times and many unlock, kill, potion and world
 * counters) and converts it to and from a binary record. toBytes and fromBytes step through the
 * same fields in the same order, starting with the version and name strings, so any change must be
 * made in both at the same position. Enum lists go through WMUtils.writeEnumList/readEnumList;
 * plain int and string lists go through writeList/readList.
 */
using System.IO;
using System.Collections.Generic;
using System;

public class SaveDataSlot : ISaveData
{
	// slot 
	public string version = "0.512";
	public string name = "Player";
	public PLAYER_TYPE defaultSkin = PLAYER_TYPE.SEEKER;
	public List<SAVE_PROGRESS> saveProgressKeys = new List<SAVE_PROGRESS>();
	public List<int> saveProgressValues = new List<int>();
	
	//unlocks
	public List<ENEMY_TYPE> enemyKillKeys = new List<ENEMY_TYPE>();
	public List<int> enemyKillValues = new List<int>();
	public List<int> enemyKillEliteValues = new List<int>();
	public List<ENEMY_TYPE> enemyKillNew = new List<ENEMY_TYPE>();

	public List<ITEM> itemIdentified = new List<ITEM>();
	public List<ITEM> itemNew = new List<ITEM>();

	public List<UNLOCK> unlockKeys = new List<UNLOCK>();
	public List<int> unlockValues = new List<int>();

	public List<POTION_TYPE> potionKeys = new List<POTION_TYPE>();
	public List<int> potionValues = new List<int>();
	
	public List<WORLD_DEF> worldVisitKeys = new List<WORLD_DEF>();
	public List<int> worldVisitValues = new List<int>();
	public List<WORLD_DEF> worldInsanityKeys = new List<WORLD_DEF>();
	public List<int> worldInsanityValues = new List<int>();

	public List<INTERSTITIAL_ID> queuedInterstitials = new List<INTERSTITIAL_ID>();

	public float averageGameLength;
	public float averageWinLength;
	public float bestWinLength;
	public float totalPlayTime;
	public float damageTaken;

	public List<PLAYER_TYPE> dataPlayerKeys = new List<PLAYER_TYPE>();
	public List<string> dataPlayerValues = new List<string>();

	public List<PLAYER_TYPE> playerKeys = new List<PLAYER_TYPE>();
	public List<int> playerStartIndex = new List<int>();
	public List<float> playerTimeValues = new List<float>();
	public List<int> playerFloorsPassed = new List<int>();
	public List<int> playerRunValues = new List<int>();
	public List<int> playerWinValues = new List<int>();
	
	#region interface implementations
	public void toBytes(BinaryWriter pWriter)
	{
		//slot
		pWriter.Write (version);
		pWriter.Write(name);
		// The skin is stored by member name and read back with Enum.Parse, which throws
		// ArgumentException for a name PLAYER_TYPE no longer has.
		pWriter.Write(defaultSkin.ToString());
		// Five floats in a fixed order, four bytes each, read back with ReadSingle in the same
		// order.
		pWriter.Write(averageGameLength);
		pWriter.Write(averageWinLength);
		pWriter.Write(bestWinLength);
		pWriter.Write(totalPlayTime);
		pWriter.Write(damageTaken);
		WMUtils.writeEnumList<SAVE_PROGRESS>(saveProgressKeys, pWriter);
		// saveProgressValues sits between the floats and the unlock data; moving it, or any list
		// before it, shifts every later read.
		WMUtils.writeList(saveProgressValues, pWriter);

		// unlocks
		WMUtils.writeEnumList<ENEMY_TYPE>(enemyKillKeys, pWriter);
		// enemyKillKeys is followed by two int lists, plain kills then elite kills, and fromBytes
		// reads them back in that order.
		WMUtils.writeList(enemyKillValues, pWriter);
		WMUtils.writeList(enemyKillEliteValues, pWriter);
		WMUtils.writeEnumList<ENEMY_TYPE>(enemyKillNew, pWriter);

		WMUtils.writeEnumList<ITEM>(itemIdentified, pWriter);
		WMUtils.writeEnumList<ITEM>(itemNew, pWriter);
		WMUtils.writeEnumList<UNLOCK>(unlockKeys, pWriter);

		WMUtils.writeList(unlockValues, pWriter);

		WMUtils.writeEnumList<POTION_TYPE>(potionKeys, pWriter);
		WMUtils.writeList(potionValues, pWriter);
		
		WMUtils.writeEnumList<WORLD_DEF>(worldVisitKeys, pWriter);
		WMUtils.writeList(worldVisitValues, pWriter);
		WMUtils.writeEnumList<WORLD_DEF>(worldInsanityKeys, pWriter);
		WMUtils.writeList(worldInsanityValues, pWriter);

		WMUtils.writeEnumList<INTERSTITIAL_ID>(queuedInterstitials, pWriter);

		WMUtils.writeEnumList<PLAYER_TYPE>(dataPlayerKeys, pWriter);
		// This string list ends the record; nothing in this class writes after it.
		WMUtils.writeList(dataPlayerValues, pWriter);
	}
	
	public void fromBytes(BinaryReader pReader)
	{
		// This overwrites the field's default, so after loading, version holds the string stored
		// in the record.
		version = pReader.ReadString();
		name = pReader.ReadString();
		defaultSkin = (PLAYER_TYPE)Enum.Parse(typeof(PLAYER_TYPE), pReader.ReadString());
		averageGameLength = pReader.ReadSingle();
		averageWinLength = pReader.ReadSingle();
		bestWinLength = pReader.ReadSingle();
		totalPlayTime = pReader.ReadSingle();
		damageTaken = pReader.ReadSingle();
		WMUtils.readEnumList<SAVE_PROGRESS>(saveProgressKeys, pReader);
		WMUtils.readList(saveProgressValues, pReader);

		//unlocks
		WMUtils.readEnumList<ENEMY_TYPE>(enemyKillKeys, pReader);
		WMUtils.readList(enemyKillValues, pReader);
		WMUtils.readList(enemyKillEliteValues, pReader);
		WMUtils.readEnumList<ENEMY_TYPE>(enemyKillNew, pReader);

		WMUtils.readEnumList<ITEM>(itemIdentified, pReader);
		WMUtils.readEnumList<ITEM>(itemNew, pReader);
		WMUtils.readEnumList<UNLOCK>(unlockKeys, pReader);

		WMUtils.readList(unlockValues, pReader);

		WMUtils.readEnumList<POTION_TYPE>(potionKeys, pReader);
		WMUtils.readList(potionValues, pReader);
		
		// The visit pair and then the insanity pair are each read as key list then value list,
		// matching the writes at the same point.
		WMUtils.readEnumList<WORLD_DEF>(worldVisitKeys, pReader);
		WMUtils.readList(worldVisitValues, pReader);
		WMUtils.readEnumList<WORLD_DEF>(worldInsanityKeys, pReader);
		WMUtils.readList(worldInsanityValues, pReader);

		WMUtils.readEnumList<INTERSTITIAL_ID>(queuedInterstitials, pReader);

		WMUtils.readEnumList<PLAYER_TYPE>(dataPlayerKeys, pReader);
		WMUtils.readList(dataPlayerValues, pReader);
	}

	/// <summary>
	/// Strings and lists become null; toBytes after this throws, because BinaryWriter.Write rejects
	/// a null string for version.
	/// </summary>
	public void dispose()
	{
		version = null;
		name = null;
		saveProgressKeys = null;
		saveProgressValues = null;
		enemyKillKeys = null;
		enemyKillValues = null;
		enemyKillEliteValues = null;
		enemyKillNew = null;
		itemIdentified = null;
		itemNew = null;
		unlockKeys = null;
		unlockValues = null;
		potionKeys = null;
		potionValues = null;
		playerKeys = null;
		playerStartIndex = null;
		playerRunValues = null;
		playerWinValues = null;
		playerTimeValues = null;
		playerFloorsPassed = null;
		worldVisitKeys = null;
		worldVisitValues = null;
		queuedInterstitials = null;
		worldInsanityKeys = null;
		worldInsanityValues = null;
		dataPlayerKeys = null;
		dataPlayerValues = null;
	}
	#endregion interface implementations
}
