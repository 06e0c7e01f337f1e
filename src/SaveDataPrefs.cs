/*
 * Holds settings such as mute, input bindings and volumes, and stores them as a binary record.
 * fromBytes reads in the order toBytes writes but treats the last two groups as optional, so
 * shorter records still load.
 */
using System.IO;
using System.Collections.Generic;
using InControl;

public class SaveDataPrefs : ISaveData
{
	public bool muteSfx;
	public bool muteMusic;
	public string defaultSlot = "slot1";
	public bool analyticsEnabled = true;
	public bool lowLevelFilter = false;
	public bool autoPickup = false;
	public bool displayHitBox = true;
	public bool mouseControl = false;
	public bool accessibility = false;
	public List<INPUT_TYPE> inputKeys = new List<INPUT_TYPE>();
	public List<Key> inputKeyCodes = new List<Key>();
	public List<Mouse> inputMouseCodes = new List<Mouse>();
	public List<InputControlType> inputControllerCodes = new List<InputControlType>();
	public float volumeMusic = 1f;
	public float volumeSfx = 1f;
		
	#region interface implementations
	
	public void dispose()
	{
		defaultSlot = null;
		inputKeys = null;
		inputKeyCodes = null;
		inputMouseCodes = null;
		inputControllerCodes = null;
	}

	public void toBytes(BinaryWriter pWriter)
	{
		// The two mute slots are always written as false, so a record from this method reads both
		// back as false and keeps its stored volumes.
		pWriter.Write (false);
		pWriter.Write (false);
		pWriter.Write (defaultSlot);
		pWriter.Write (analyticsEnabled);
		pWriter.Write (lowLevelFilter);
		pWriter.Write (autoPickup);
		pWriter.Write (mouseControl);
		pWriter.Write (displayHitBox);
		WMUtils.writeEnumList<INPUT_TYPE>(inputKeys, pWriter);
		WMUtils.writeEnumList<Key>(inputKeyCodes, pWriter);
		WMUtils.writeEnumList<Mouse>(inputMouseCodes, pWriter);
		WMUtils.writeEnumList<InputControlType>(inputControllerCodes, pWriter);
		pWriter.Write(volumeMusic);
		pWriter.Write(volumeSfx);
		pWriter.Write (accessibility);
	}

	public void fromBytes(BinaryReader pReader)
	{
		muteSfx = pReader.ReadBoolean();
		muteMusic = pReader.ReadBoolean();
		defaultSlot = pReader.ReadString();
		analyticsEnabled = pReader.ReadBoolean();
		lowLevelFilter = pReader.ReadBoolean();
		autoPickup = pReader.ReadBoolean();
		mouseControl = pReader.ReadBoolean();
		displayHitBox = pReader.ReadBoolean();
		WMUtils.readEnumList<INPUT_TYPE>(inputKeys, pReader);
		WMUtils.readEnumList<Key>(inputKeyCodes, pReader);
		WMUtils.readEnumList<Mouse>(inputMouseCodes, pReader);
		WMUtils.readEnumList<InputControlType>(inputControllerCodes, pReader);
		// PeekChar returns -1 at the end of the stream, so a record that stops after the input
		// lists leaves the volumes and accessibility as they were (1 and false on a new object).
		if (pReader.PeekChar() != -1)
		{
			volumeMusic = pReader.ReadSingle();
			volumeSfx = pReader.ReadSingle();
		}

		if (pReader.PeekChar() != -1)
		{
			accessibility = pReader.ReadBoolean ();
		}
		// This runs after the volumes are read, so a true mute flag replaces any stored volume
		// with 0.
		if (muteMusic){
			volumeMusic=0;
		}
		if (muteSfx){
			volumeSfx=0;
		}

	}
	#endregion interface implementations

}
