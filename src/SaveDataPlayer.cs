/*
 * Holds lifetime player statistics and serialises them in a fixed order: four int lists through
 * WMUtils, then five ints and one float. fromBytes must read in exactly the order toBytes writes.
 */
using System.IO;
using System.Collections.Generic;

public class SaveDataPlayer : ISaveData
{
	public List<int> winsAtDesecrationKeys = new List<int>();
	public List<int> winsAtDesecrationValues = new List<int>();
	public List<int> runsAtDesecrationKeys = new List<int>();
	public List<int> runsAtDesecrationValues = new List<int>();
	
	public int totalFloorsPassed;
	public int maxDesecration;
	
	public float timePlayed;

	public int maxInsanityFloor;
	public int maxFloor;

	public int maxScore;
	#region interface implementations
	/// <summary>
	/// Only the lists are cleared; the counters and timePlayed keep their values.
	/// </summary>
	public void dispose()
	{
		winsAtDesecrationKeys = null;
		winsAtDesecrationValues = null;
		runsAtDesecrationKeys = null;
		runsAtDesecrationValues = null;
	}
	
	public void toBytes(BinaryWriter pWriter)
	{
		WMUtils.writeList(winsAtDesecrationKeys, pWriter);
		WMUtils.writeList(winsAtDesecrationValues, pWriter);
		WMUtils.writeList(runsAtDesecrationKeys, pWriter);
		WMUtils.writeList(runsAtDesecrationValues, pWriter);

		pWriter.Write (totalFloorsPassed);
		pWriter.Write (maxDesecration);
		// timePlayed is the only float, written between ints; reading it with ReadSingle at the
		// same place in fromBytes keeps the stream aligned.
		pWriter.Write (timePlayed);
		
		pWriter.Write (maxInsanityFloor);
		pWriter.Write (maxFloor);
		pWriter.Write (maxScore);
	}
	
	public void fromBytes(BinaryReader pReader)
	{
		WMUtils.readList(winsAtDesecrationKeys, pReader);
		WMUtils.readList(winsAtDesecrationValues, pReader);
		WMUtils.readList(runsAtDesecrationKeys, pReader);
		WMUtils.readList(runsAtDesecrationValues, pReader);
		
		totalFloorsPassed = pReader.ReadInt32();
		maxDesecration = pReader.ReadInt32();
		timePlayed = pReader.ReadSingle();
		
		maxInsanityFloor = pReader.ReadInt32();
		maxFloor = pReader.ReadInt32();
		maxScore = pReader.ReadInt32();
	}
	#endregion interface implementations
}
