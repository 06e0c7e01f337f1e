using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tests achievements against the run's flags and keeps the ones earned. Callers set a FLAG on the
/// game data and then test the achievements that read it; testAchievements tests them all. Earned
/// achievements are kept for the device, like a store account's, in the encrypted
/// "achievements" file beside the save slots; update writes that file and logs each new unlock.
/// </summary>
public class AchievementManager
{
	private const string _FILE = "achievements";
	private const bool _ENCRYPT = true;

	/// <summary>
	/// Distinct grimoires worn at once by the seeker are counted by DataGame (five for
	/// SEEKER_BOOKS); these two counts are the manager's own.
	/// </summary>
	private const int _SCIENTIST_POTIONS = 20;
	private const int _STARCREEP_TELEPORTS = 20;

	private static AchievementManager _instance;

	private List<ACHIEVEMENT> _unlocked;
	private List<ACHIEVEMENT> _pending;
	/// <summary>
	/// The run whose floor the player has entered (its transition finished). A floor left before
	/// that, such as the saved one a continued run is loaded onto, was not played.
	/// </summary>
	private DataGame _playedRun;

	public static AchievementManager instance {
		get {
			if (_instance == null) _instance = new AchievementManager();
			return _instance;
		}
	}

	private AchievementManager()
	{
		_unlocked = new List<ACHIEVEMENT>();
		_pending = new List<ACHIEVEMENT>();
	}

	/// <summary>
	/// Reads the achievements earned before, and listens for the floors the player enters.
	/// </summary>
	public void init()
	{
		_unlocked.Clear();
		_pending.Clear();
		WMUtils.loadFile<List<ACHIEVEMENT>>((List<ACHIEVEMENT> pData) =>
		{
			if (pData != null)
			{
				_unlocked.AddRange(pData);
			}
		}, _FILE, _ENCRYPT);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.WORLD_LOADED, _onFloorEntered);
	}

	private void _onFloorEntered(WMEvent pEvent)
	{
		_playedRun = ConstantsPlayer.instance.gameData;
	}

	/// <summary>
	/// Announces and stores the achievements earned since the last frame.
	/// </summary>
	public void update(float dt)
	{
		if (_pending.Count == 0)
		{
			return;
		}
		for (int i = 0; i < _pending.Count; i++)
		{
			Debug.Log("[Achievement] unlocked " + _pending[i]);
		}
		_pending.Clear();
		WMUtils.writeFile<List<ACHIEVEMENT>>(new PropsSaveData(_FILE, _FILE, string.Empty, string.Empty), _unlocked, _ENCRYPT);
	}

	// =========================================================
	//
	// TESTS
	//
	// =========================================================

	/// <summary>
	/// Tests every achievement but the two that World tests as a level is left (LEVEL_NO_DAMAGE,
	/// ESCAPE_WITH_TIMEOUT), whose conditions would hold part-way through a level.
	/// </summary>
	public void testAchievements()
	{
		ACHIEVEMENT[] all = WMUtils.getEnumList<ACHIEVEMENT>();
		List<ACHIEVEMENT> list = new List<ACHIEVEMENT>();
		for (int i = 0; i < all.Length; i++)
		{
			if (all[i] != ACHIEVEMENT.LEVEL_NO_DAMAGE && all[i] != ACHIEVEMENT.ESCAPE_WITH_TIMEOUT)
			{
				list.Add(all[i]);
			}
		}
		testAchievementList(list.ToArray());
	}

	/// <summary>
	/// Unlocks each listed achievement whose condition the current run meets. Outside a run nothing
	/// is tested.
	/// </summary>
	public void testAchievementList(params ACHIEVEMENT[] pList)
	{
		DataGame game = ConstantsPlayer.instance.gameData;
		if (game == null)
		{
			return;
		}
		for (int i = 0; i < pList.Length; i++)
		{
			if (!_unlocked.Contains(pList[i]) && _isEarned(pList[i], game))
			{
				_unlocked.Add(pList[i]);
				_pending.Add(pList[i]);
			}
		}
	}

	private bool _isEarned(ACHIEVEMENT pAchievement, DataGame pGame)
	{
		switch (pAchievement)
		{
			case ACHIEVEMENT.PLAYER_SEEKER_SPECIAL:			return pGame.getFlag(FLAG.SEEKER_BOOKS) > 0;
			case ACHIEVEMENT.PLAYER_PRIEST_SPECIAL:			return pGame.getFlag(FLAG.PRIEST_TRANSFORM_DEMON) > 0;
			case ACHIEVEMENT.PLAYER_SUCCUBUS_SPECIAL:		return pGame.getFlag(FLAG.SUCCUBUS_SWITCH_BACK) > 0;
			case ACHIEVEMENT.PLAYER_BRAWLER_SPECIAL:		return pGame.getFlag(FLAG.BRAWLER_PUNCH_ID) > 0;
			case ACHIEVEMENT.PLAYER_STAR_CREEP_SPECIAL:		return pGame.getFlag(FLAG.STARCREEP_TELEPORT) >= _STARCREEP_TELEPORTS;
			case ACHIEVEMENT.PLAYER_SCIENTIST_SPECIAL:
				return pGame.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_SCIENTIST && pGame.potionCountTotal >= _SCIENTIST_POTIONS;
			case ACHIEVEMENT.KILL_ELITE_WITH_TIMEOUT:		return pGame.getFlag(FLAG.ELITE_KILL_TIME_RUN_OUT) > 0;
			case ACHIEVEMENT.POTION_HOT_BLOOD:				return pGame.getFlag(FLAG.KILL_BOSS_HOT_BLOOD) > 0;
			case ACHIEVEMENT.POTION_INTROSPECTION:			return pGame.getFlag(FLAG.KILL_BOSS_INTROSPECTIVE) > 0;
			case ACHIEVEMENT.POTION_AWAKEN:					return pGame.getFlag(FLAG.RAISE_30_AWAKEN) > 0;
			case ACHIEVEMENT.KILL_BOSS_AT_ONE_HEALTH:		return pGame.getFlag(FLAG.KILL_BOSS_ONE_HEALTH) > 0;
			case ACHIEVEMENT.UNLOCK_ALL_BESTIARY:			return pGame.getFlag(FLAG.UNLOCK_ALL_BESTIARY) > 0;
			case ACHIEVEMENT.UNLOCK_ALL_ITEMS:				return pGame.getFlag(FLAG.UNLOCK_ALL_ITEMS) > 0;
			// Tested as a level is left, before its damage count is reset. The parlor doesn't count.
			case ACHIEVEMENT.LEVEL_NO_DAMAGE:
				return _playedRun == pGame && pGame.currentWorld != WORLD_DEF.NONE && pGame.currentWorld != WORLD_DEF.VELVET_ROOM && pGame.levelDamageTaken <= 0;
			// Tested as a level is left, before World clears TIME_RUN_OUT for the next one.
			case ACHIEVEMENT.ESCAPE_WITH_TIMEOUT:			return pGame.getFlag(FLAG.TIME_RUN_OUT) > 0;
			case ACHIEVEMENT.WIN_NO_WEAPON:					return pGame.getFlag(FLAG.WIN_NO_WEAPON) > 0;
			case ACHIEVEMENT.WIN_NO_BOOK:					return pGame.getFlag(FLAG.WIN_NO_BOOK) > 0;
			case ACHIEVEMENT.DIE_1_FLOOR_MUMMY:				return pGame.getFlag(FLAG.DIE_1_FLOOR_MUMMY) > 0;
			case ACHIEVEMENT.DIE_1_MINUTE_GAMEPLAY:			return pGame.getFlag(FLAG.DIE_1_MINUTE_GAMEPLAY) > 0;
		}
		return false;
	}
}
