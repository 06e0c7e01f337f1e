/*
 * Holds the state of one run and writes it to, or reads it from, a binary stream. toBytes and
 * fromBytes walk the fields in the same fixed order, and this class writes no field names, so both
 * methods must change together and any new field must go at the same position in each. Enum lists
 * go through WMUtils.writeEnumList/readEnumList and int lists through writeList/readList. dispose
 * drops every list.
 */
using System.IO;
using System.Collections.Generic;
using System;

public class SaveDataGame : ISaveData
{
	//game
	public List<FLAG> flagKeys = new List<FLAG>(); 
	public List<int> flagValues = new List<int>();

	public List<WORLD_DEF> worldPlaylist = new List<WORLD_DEF>();
	public List<ITEM> playerEquipment = new List<ITEM>();
	public List<ITEM> droppedItems = new List<ITEM>();

	public float playTime;
	public float playerHealth;
	public float playerMagic;
	public float damageTaken;
	
	public int playerMoney;
	
	public List<ITEM> equippedItems = new List<ITEM>();

	public List<ENEMY_TYPE> killCountKeys = new List<ENEMY_TYPE>();
	public List<int> killCountValues = new List<int>();

	public List<ENEMY_TYPE> killEliteCountKeys = new List<ENEMY_TYPE>();
	public List<int> killEliteCountValues = new List<int>();

	public POTION_TYPE potionCurrent;
	public List<POTION_TYPE> potionCountKeys = new List<POTION_TYPE>();
	public List<int> potionCountValues = new List<int>();
	public List<POTION_TYPE> potionIdentified = new List<POTION_TYPE>();

	public List<INTERSTITIAL_ID> queuedInterstitials = new List<INTERSTITIAL_ID>();

	#region interface implementations
	public void toBytes(BinaryWriter pWriter)
	{
		//game
		WMUtils.writeEnumList<FLAG>(flagKeys, pWriter);
		WMUtils.writeList(flagValues, pWriter);

		WMUtils.writeEnumList<WORLD_DEF>(worldPlaylist, pWriter);
		pWriter.Write(playTime);
				
		pWriter.Write(playerHealth);
		pWriter.Write((playerMagic));

		pWriter.Write(damageTaken);
			
		// The equipment lists come after damageTaken in the stream even though they are declared
		// earlier; only this write order defines the format.
		WMUtils.writeEnumList<ITEM>(playerEquipment, pWriter);
		WMUtils.writeEnumList<ITEM>(droppedItems, pWriter);
		WMUtils.writeEnumList<ITEM>(equippedItems, pWriter);

		pWriter.Write (playerMoney);
		
		WMUtils.writeEnumList<ENEMY_TYPE>(killCountKeys, pWriter);
		WMUtils.writeList(killCountValues, pWriter);

		WMUtils.writeEnumList<ENEMY_TYPE>(killEliteCountKeys, pWriter);
		WMUtils.writeList(killEliteCountValues, pWriter);

		// The potion is stored as its member name, so renaming a POTION_TYPE member breaks reading
		// older records, while reordering members does not.
		pWriter.Write(potionCurrent.ToString());
		WMUtils.writeEnumList<POTION_TYPE>(potionCountKeys, pWriter);
		WMUtils.writeList(potionCountValues, pWriter);
		WMUtils.writeEnumList<POTION_TYPE>(potionIdentified, pWriter);

		WMUtils.writeEnumList<INTERSTITIAL_ID>(queuedInterstitials, pWriter);
	}
	
	public void fromBytes(BinaryReader pReader)
	{
		//game
		WMUtils.readEnumList<FLAG>(flagKeys, pReader);
		WMUtils.readList(flagValues, pReader);

		WMUtils.readEnumList<WORLD_DEF>(worldPlaylist, pReader);
		// ReadSingle and ReadInt32 each take four bytes, matching Write(float) and Write(int) at
		// the same places in toBytes.
		playTime = pReader.ReadSingle();

		playerHealth = pReader.ReadSingle();
		playerMagic = pReader.ReadSingle();
		damageTaken = pReader.ReadSingle();

		WMUtils.readEnumList<ITEM>(playerEquipment, pReader);
		WMUtils.readEnumList<ITEM>(droppedItems, pReader);
		WMUtils.readEnumList<ITEM>(equippedItems, pReader);

		playerMoney = pReader.ReadInt32();
		
		WMUtils.readEnumList<ENEMY_TYPE>(killCountKeys, pReader);
		WMUtils.readList(killCountValues, pReader);

		WMUtils.readEnumList<ENEMY_TYPE>(killEliteCountKeys, pReader);
		WMUtils.readList(killEliteCountValues, pReader);

		// Enum.Parse throws ArgumentException when the stored name is not a POTION_TYPE member.
		potionCurrent = (POTION_TYPE)Enum.Parse(typeof(POTION_TYPE), pReader.ReadString());
		WMUtils.readEnumList<POTION_TYPE>(potionCountKeys, pReader);
		WMUtils.readList(potionCountValues, pReader);
		WMUtils.readEnumList<POTION_TYPE>(potionIdentified, pReader);

		WMUtils.readEnumList<INTERSTITIAL_ID>(queuedInterstitials, pReader);
	}

	/// <summary>
	/// Scalar fields are left as they are; after this call both toBytes and fromBytes run into null
	/// lists.
	/// </summary>
	public void dispose()
	{
		flagKeys = null;
		flagValues = null; 
		worldPlaylist = null;
		playerEquipment = null;
		droppedItems = null;
		killCountKeys = null;
		killEliteCountKeys = null;
		killCountValues = null;
		killEliteCountValues = null;
		potionCountKeys = null;
		potionCountValues = null;
		equippedItems = null;
		potionIdentified = null;
		queuedInterstitials = null;
	}
	#endregion interface implementations
}
