using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The world definitions, the stamps each world builds its levels from, and the world playlists of
/// a run. Stamps come from the text files under Resources/Data/stamps (see parseStamps).
/// </summary>
public class ConstantsLevel
{
	public const string STAMP_FOLDER = "Data/stamps";

	/// <summary>
	/// A run is four tiers, each a choice among playlist groups: two floors of a world and its boss
	/// arena. The alternative worlds need their unlock.
	/// </summary>
	private const int _TIER_COUNT = 4;

	private static ConstantsLevel _instance;

	private Dictionary<WORLD_DEF, WorldDefinition>					_worlds;
	private Dictionary<WORLD_DEF, Dictionary<string, StampDef>>	_stamps;

	public static ConstantsLevel instance {
		get {
			if (_instance == null) _instance = new ConstantsLevel();
			return _instance;
		}
	}

	private ConstantsLevel()
	{
		_worlds = new Dictionary<WORLD_DEF, WorldDefinition>();
		_stamps = new Dictionary<WORLD_DEF, Dictionary<string, StampDef>>();

		_addWorldDef(new WorldDefVelvetRoom());
		_addWorldDef(new WorldDefWorld1());
		_addWorldDef(new WorldDefWorld1Boss());
		_addWorldDef(new WorldDefWorld2());
		_addWorldDef(new WorldDefWorld2Boss());
		_addWorldDef(new WorldDefWorld3());
		_addWorldDef(new WorldDefWorld3Boss());
		_addWorldDef(new WorldDefWorld4());
		_addWorldDef(new WorldDefWorld4Boss());
		_addWorldDef(new WorldDefWorld5());
		_addWorldDef(new WorldDefWorld5Boss());
		_addWorldDef(new WorldDefWorld6());
		_addWorldDef(new WorldDefWorld6Boss());
		_addWorldDef(new WorldDefWorld6BossInsanity());
		_addWorldDef(new WorldDefWorld7());
		_addWorldDef(new WorldDefWorld7Boss());
		_addWorldDef(new WorldDefWorld7BossInsanity());
		_addWorldDef(new WorldDefBranchDungeon1());
		_addWorldDef(new WorldDefWorldKM());
		_addWorldDef(new WorldDefWorldTorrolinTest());
	}

	private void _addWorldDef(WorldDefinition pDef)
	{
		_worlds[pDef.world()] = pDef;
	}

	//==============================================================================================
	// WORLDS
	//==============================================================================================

	/// <summary>
	/// Null, with a log, for a value with no world (NONE, MAIN_MENU, END_GAME).
	/// </summary>
	public WorldDefinition getWorldDef(WORLD_DEF pWorld)
	{
		WorldDefinition def;
		if (_worlds.TryGetValue(pWorld, out def)) return def;

		Debug.Log("[ConstantsLevel](getWorldDef) No world definition for " + pWorld);
		return null;
	}

	/// <summary>
	/// Adds pWorld at the end of the playlist, so it comes after every world already queued.
	/// </summary>
	public void addWorld(List<WORLD_DEF> pPlaylist, WORLD_DEF pWorld)
	{
		pPlaylist.Add(pWorld);
	}

	/// <summary>
	/// A normal run: for each tier one group is drawn on "gamegen" among those whose criteria pass,
	/// then its worlds are queued. With pClear the playlist is emptied first, otherwise the run is
	/// appended.
	/// </summary>
	public void buildDefaultGameWorldPlaylist(List<WORLD_DEF> pPlaylist, bool pClear)
	{
		if (pClear) pPlaylist.Clear();

		for (int i = 0; i < _TIER_COUNT; i++) {
			_addGroup(pPlaylist, _drawGroup(_tierGroups(i, false)));
		}
	}

	/// <summary>
	/// An endless stretch: the same four tiers, but every unlocked world of a tier is equally
	/// likely
	/// and each world gets one floor fewer. World 6 closes it as in a normal run.
	/// </summary>
	public void buildEndlessGameWorldPlaylist(List<WORLD_DEF> pPlaylist, bool pClear)
	{
		if (pClear) pPlaylist.Clear();

		for (int i = 0; i < _TIER_COUNT; i++) {
			_addGroup(pPlaylist, _drawGroup(_tierGroups(i, true)));
		}
	}

	private List<WorldPlaylistGroup> _tierGroups(int pTier, bool pEndless)
	{
		List<WorldPlaylistGroup> groups = new List<WorldPlaylistGroup>();
		int floors = pEndless ? 1 : 2;
		switch (pTier) {
			case 0:
				groups.Add(new WorldPlaylistGroup(100f).addList(WORLD_DEF.WORLD1, floors).addList(WORLD_DEF.WORLD1_BOSS, 1));
				groups.Add(new WorldPlaylistGroup(pEndless ? 100f : 50f, new CriteriaWorld5()).addList(WORLD_DEF.WORLD5, floors).addList(WORLD_DEF.WORLD5_BOSS, 1));
				break;
			case 1:
				groups.Add(new WorldPlaylistGroup(100f).addList(WORLD_DEF.WORLD2, floors).addList(WORLD_DEF.WORLD2_BOSS, 1));
				groups.Add(new WorldPlaylistGroup(pEndless ? 100f : 50f, new CriteriaWorld7()).addList(WORLD_DEF.WORLD7, floors).addList(WORLD_DEF.WORLD7_BOSS, 1));
				break;
			case 2:
				groups.Add(new WorldPlaylistGroup(100f).addList(WORLD_DEF.WORLD3, floors).addList(WORLD_DEF.WORLD3_BOSS, 1));
				groups.Add(new WorldPlaylistGroup(pEndless ? 100f : 50f, new CriteriaWorld4()).addList(WORLD_DEF.WORLD4, floors).addList(WORLD_DEF.WORLD4_BOSS, 1));
				break;
			default:
				// Three floors: the main quest speaks on the second and third World 6 floor.
				groups.Add(new WorldPlaylistGroup(100f).addList(WORLD_DEF.WORLD6, floors + 1).addList(WORLD_DEF.WORLD6_BOSS, 1));
				break;
		}
		return groups;
	}

	/// <summary>
	/// Groups failing their criteria are left out; an override group that passes is taken alone.
	/// </summary>
	private WorldPlaylistGroup _drawGroup(List<WorldPlaylistGroup> pGroups)
	{
		const string weightId = "levelplaylist";
		SolterexCloud.instance.random.startWeight(weightId);
		foreach (WorldPlaylistGroup group in pGroups) {
			if (!group.criteriaPassed) continue;
			if (group.overrideOtherLevels) {
				SolterexCloud.instance.random.endWeight(weightId);
				return group;
			}
			SolterexCloud.instance.random.addWeight(group, group.weight, weightId);
		}
		WorldPlaylistGroup result = SolterexCloud.instance.random.getWeight<WorldPlaylistGroup>(weightId, "gamegen");
		SolterexCloud.instance.random.endWeight(weightId);
		return result;
	}

	private void _addGroup(List<WORLD_DEF> pPlaylist, WorldPlaylistGroup pGroup)
	{
		if (pGroup == null) return;

		foreach (WorldPlaylistItem item in pGroup.list) {
			for (int i = 0; i < item.num; i++) {
				pPlaylist.Add(item.world);
			}
		}
	}

	//==============================================================================================
	// STAMPS
	//==============================================================================================

	/// <summary>
	/// Reads every stamp file under Resources/Data/stamps. A world keeps the stamps of earlier
	/// files
	/// when this runs again.
	/// </summary>
	public void parseStampFiles()
	{
		foreach (string text in SolterexCloud.instance.assets.loadResourceTextFolder(STAMP_FOLDER)) {
			parseStamps(text);
		}
	}

	/// <summary>
	/// The stamps of pWorld by id; empty for a world with none.
	/// </summary>
	public Dictionary<string, StampDef> getStampList(WORLD_DEF pWorld)
	{
		if (!_stamps.ContainsKey(pWorld)) {
			_stamps.Add(pWorld, new Dictionary<string, StampDef>());
		}
		return _stamps[pWorld];
	}

	/// <summary>
	/// Null when pWorld has no stamp named pId.
	/// </summary>
	public StampDef getStamp(WORLD_DEF pWorld, string pId)
	{
		StampDef stamp;
		if (getStampList(pWorld).TryGetValue(pId, out stamp)) return stamp;
		return null;
	}

	/// <summary>
	/// Parses one stamp file and files each stamp under the worlds named by the last "world" line.
	/// The format, one item a line ('#' starts a comment):
	///   world WORLD1 [WORLD5 ...]
	///   stamp ID TYPE             (TYPE a STAMP_TYPE: FILL START END CHEST SET)
	///   weight N | subid S | flip h|v|hv | nomonster CHANCE
	///   worlddepth MIN MAX | gamedepth MIN MAX   (-1 for no bound)
	///   trigger NAME X Y | setpiece NN SOURCEX SOURCEY
	///   rows, then one line a row of cells separated by spaces, then end
	/// A stamp whose size is not its world's stamp size is left out of that world, with a log.
	/// Returns the number of stamps filed.
	/// </summary>
	public int parseStamps(string pText)
	{
		int filed = 0;
		List<WORLD_DEF> worlds = new List<WORLD_DEF>();
		string[] lines = pText.Replace("\r", string.Empty).Split('\n');

		StampDef stamp = null;
		string stampId = null;
		STAMP_TYPE stampType = STAMP_TYPE.FILL;
		List<string[]> rows = null;
		List<string[]> keys = new List<string[]>();

		for (int i = 0; i < lines.Length; i++) {
			string line = lines[i];
			int comment = line.IndexOf('#');
			if (comment >= 0) line = line.Substring(0, comment);
			string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) continue;

			// Inside a grid every line is a row, until "end".
			if (rows != null) {
				if (parts[0] != "end") {
					rows.Add(parts);
					continue;
				}
				stamp = _buildStamp(stampId, stampType, rows, keys);
				if (stamp != null) {
					filed += _fileStamp(stamp, worlds);
				}
				rows = null;
				stampId = null;
				keys.Clear();
				continue;
			}

			switch (parts[0]) {
				case "world":
					worlds.Clear();
					for (int w = 1; w < parts.Length; w++) {
						worlds.Add(WMUtils.stringToEnum<WORLD_DEF>(parts[w], true));
					}
					break;
				case "stamp":
					stampId = parts[1];
					stampType = WMUtils.stringToEnum<STAMP_TYPE>(parts[2], true);
					keys.Clear();
					break;
				case "rows":
					rows = new List<string[]>();
					break;
				default:
					keys.Add(parts);
					break;
			}
		}
		return filed;
	}

	private StampDef _buildStamp(string pId, STAMP_TYPE pType, List<string[]> pRows, List<string[]> pKeys)
	{
		int height = pRows.Count;
		int width = height > 0 ? pRows[0].Length : 0;
		string[,] cells = new string[width, height];
		for (int y = 0; y < height; y++) {
			if (pRows[y].Length != width) {
				Debug.Log("[ConstantsLevel](parseStamps) Stamp '" + pId + "' row " + y + " has " + pRows[y].Length + " cells, not " + width);
				return null;
			}
			for (int x = 0; x < width; x++) {
				cells[x, y] = pRows[y][x];
			}
		}

		StampDef stamp = new StampDef(pId, pType, cells);
		foreach (string[] key in pKeys) {
			switch (key[0]) {
				case "weight":		stamp.stampWeight = _float(key[1]); break;
				case "subid":		stamp.subId = key[1]; break;
				case "flip":
					stamp.flipH = key[1].Contains("h");
					stamp.flipV = key[1].Contains("v");
					break;
				case "nomonster":	stamp.noMonsterChance = _float(key[1]); break;
				case "worlddepth":
					stamp.minWorldDepth = int.Parse(key[1]);
					stamp.maxWorldDepth = int.Parse(key[2]);
					break;
				case "gamedepth":
					stamp.minGameDepth = int.Parse(key[1]);
					stamp.maxGameDepth = int.Parse(key[2]);
					break;
				case "trigger":		stamp.addTrigger(key[1], int.Parse(key[2]), int.Parse(key[3])); break;
				case "setpiece":	stamp.setSetpieceSource(int.Parse(key[1]), int.Parse(key[2]), int.Parse(key[3])); break;
				default:
					Debug.Log("[ConstantsLevel](parseStamps) Unknown key '" + key[0] + "' in stamp '" + pId + "'");
					break;
			}
		}
		return stamp;
	}

	private int _fileStamp(StampDef pStamp, List<WORLD_DEF> pWorlds)
	{
		int filed = 0;
		foreach (WORLD_DEF world in pWorlds) {
			WorldDefinition def = getWorldDef(world);
			if (def == null) continue;
			if (!def.checkStampSize(pStamp.cells)) {
				Debug.Log(string.Format("[ConstantsLevel](parseStamps) Stamp '{0}' is {1}x{2}; {3} stamps are {4}x{5}", pStamp.id, pStamp.width, pStamp.height, world, def.stampX, def.stampY));
				continue;
			}
			getStampList(world)[pStamp.id] = pStamp;
			filed++;
		}
		return filed;
	}

	private static float _float(string pValue)
	{
		return float.Parse(pValue, System.Globalization.CultureInfo.InvariantCulture);
	}
}
