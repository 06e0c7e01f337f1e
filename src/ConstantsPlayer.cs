using System;
using System.Collections.Generic;

/// <summary>
/// The save slots and the current run. Each slot is one encrypted file named after the slot id
/// ("slot1".."slot3") in Application.persistentDataPath, and a run in progress is a second file,
/// the slot id plus "_game", which is deleted when the run ends. The slot in use is
/// ConstantsApp.prefs.defaultSlot.
/// </summary>
public class ConstantsPlayer
{
	private const string _GAME_FILE_SUFFIX = "_game";
	private const bool _ENCRYPT = true;

	private static readonly string[] _SLOTS = { "slot1", "slot2", "slot3" };

	private static ConstantsPlayer _instance;

	/// <summary>
	/// The inputs the player can rebind, in the order of the controls screen. Their bindings are
	/// kept in the preferences.
	/// </summary>
	public readonly INPUT_TYPE[] savedKeys = {	INPUT_TYPE.PLAYER_UP,
												INPUT_TYPE.PLAYER_DOWN,
												INPUT_TYPE.PLAYER_RIGHT,
												INPUT_TYPE.PLAYER_LEFT,
												INPUT_TYPE.PLAYER_AIM_UP,
												INPUT_TYPE.PLAYER_AIM_DOWN,
												INPUT_TYPE.PLAYER_AIM_RIGHT,
												INPUT_TYPE.PLAYER_AIM_LEFT,
												INPUT_TYPE.PLAYER_POTION,
												INPUT_TYPE.PLAYER_RELIC,
												INPUT_TYPE.PLAYER_INVENTORY,
												INPUT_TYPE.PLAYER_INTERACT,
												INPUT_TYPE.PLAYER_HOLD_FIRE,
												INPUT_TYPE.PLAYER_ABILITY,
												INPUT_TYPE.PLAYER_STOP_MOVING,
												INPUT_TYPE.PLAYER_ACTIVE_DODGE,
												INPUT_TYPE.PLAYER_UI_TAB	};

	/// <summary>
	/// The slot records read by loadAllSavesFromDisk and kept current by saveSlot. A slot with no
	/// file has no entry.
	/// </summary>
	private Dictionary<string, SaveDataSlot> _slotSaves;

	private string _slotId;
	private DataSlot _slotData;
	private DataGame _gameData;

	public static ConstantsPlayer instance {
		get {
			if (_instance == null) _instance = new ConstantsPlayer();
			return _instance;
		}
	}

	private ConstantsPlayer()
	{
		_slotSaves = new Dictionary<string, SaveDataSlot>();
	}

	/// <summary>
	/// The slot in use, set by loadSlot.
	/// </summary>
	public DataSlot slotData { get { return _slotData; } }

	/// <summary>
	/// The current run, set by buildOrLoadGameState.
	/// </summary>
	public DataGame gameData { get { return _gameData; } }

	// =========================================================
	//
	// SLOTS
	//
	// =========================================================

	/// <summary>
	/// Reads every slot file there is, then calls pComplete.
	/// </summary>
	public void loadAllSavesFromDisk(Action pComplete)
	{
		_slotSaves.Clear();
		for (int i = 0; i < _SLOTS.Length; i++)
		{
			string slot = _SLOTS[i];
			WMUtils.loadFile<SaveDataSlot>((SaveDataSlot pData) =>
			{
				if (pData != null)
				{
					_slotSaves[slot] = pData;
				}
			}, slot, _ENCRYPT);
		}
		pComplete();
	}

	/// <summary>
	/// A fresh DataSlot for pSlot from its last saved record. With no record, oIsNew is true and
	/// the slot is empty.
	/// </summary>
	public DataSlot getNewSlotData(string pSlot, out bool oIsNew)
	{
		SaveDataSlot save = null;
		_slotSaves.TryGetValue(pSlot, out save);
		oIsNew = save == null;
		return new DataSlot(save);
	}

	/// <summary>
	/// Makes the preferences' defaultSlot the slot in use.
	/// </summary>
	public void loadSlot(out bool oIsNew)
	{
		if (_slotData != null)
		{
			_slotData.dispose();
		}
		_slotId = ConstantsApp.prefs.defaultSlot;
		_slotData = getNewSlotData(_slotId, out oIsNew);
	}

	/// <summary>
	/// Writes the slot in use to its file.
	/// </summary>
	public void saveSlot()
	{
		if (_slotData == null)
		{
			return;
		}
		SaveDataSlot save = _slotData.serlializeableData();
		_slotSaves[_slotId] = save;
		WMUtils.writeFile<SaveDataSlot>(_props(_slotId), save, _ENCRYPT);
	}

	/// <summary>
	/// Removes pSlot and its run from disk. The slot in use stays loaded until another is picked.
	/// </summary>
	public void deleteSlot(string pSlot)
	{
		_slotSaves.Remove(pSlot);
		WMUtils.deleteFile(pSlot);
		WMUtils.deleteFile(pSlot + _GAME_FILE_SUFFIX);
	}

	/// <summary>
	/// Whether pSlot has a run in progress on disk.
	/// </summary>
	public bool hasSavedGame(string pSlot)
	{
		return WMUtils.hasFile(pSlot + _GAME_FILE_SUFFIX);
	}

	// =========================================================
	//
	// RUN
	//
	// =========================================================

	/// <summary>
	/// Continues the slot's saved run if it has one, otherwise starts a new one.
	/// </summary>
	public void buildOrLoadGameState()
	{
		SaveDataGame save = null;
		if (hasSavedGame(_slotId))
		{
			WMUtils.loadFile<SaveDataGame>((SaveDataGame pData) => { save = pData; }, _slotId + _GAME_FILE_SUFFIX, _ENCRYPT);
		}

		if (_gameData != null)
		{
			_gameData.dispose();
			// Equipment re-added while the run loads tests achievements, which read gameData; they
			// must find no run rather than the disposed one.
			_gameData = null;
		}
		_gameData = new DataGame(_slotData, save);
	}

	public void saveGameData()
	{
		WMUtils.writeFile<SaveDataGame>(_props(_slotId + _GAME_FILE_SUFFIX), _gameData.serializeableData(), _ENCRYPT);
	}

	/// <summary>
	/// Ends the saved run: the next buildOrLoadGameState starts a new one. The run in memory is
	/// kept for the end-of-game screens.
	/// </summary>
	public void deleteGameData()
	{
		WMUtils.deleteFile(_slotId + _GAME_FILE_SUFFIX);
	}

	private PropsSaveData _props(string pFile)
	{
		return new PropsSaveData(pFile, pFile, string.Empty, string.Empty);
	}
}
