/*
 * Builds and refreshes the menu summary of one save slot under a given parent element. The
 * constructor lays out a title, a save icon, four badges, labelled number texts, a row of
 * character medals and a row of boss skulls. refreshDisplay then reads the slot's DataSlot from
 * ConstantsPlayer and recolours the elements: all grey for a new slot, or tinted per progress
 * otherwise. Each created element is kept in _saveItems for bulk recolouring and in a dictionary
 * keyed by enum for individual tinting, so the constructor must run before refreshDisplay.
 */
using System.Collections.Generic;
using UnityEngine;

class SaveDisplayData
{
	/// <summary>
	/// Horizontal step between neighbouring icons in the badge, character and boss rows; boss i
	/// sits at col2X + 12 + 20 * i, so with col2X = -80 the first skull is at -68 and the fifteenth
	/// at 212.
	/// </summary>
	private const int _TROPHY_SPREAD = 20;

	private string _id;
	/// <summary>
	/// Holds only the number text of each label/number pair, which _setValue rewrites; the label
	/// texts live only in _saveItems.
	/// </summary>
	private Dictionary<VALUE, TextLocalized> _values;
	private Dictionary<ENEMY_TYPE, Element> _bosses;
	/// <summary>
	/// Order sets both each skull's x position and the update order in refreshDisplay. Entries must
	/// be distinct because _bosses.Add throws on a duplicate key, and an entry without a case in
	/// _updateBoss is painted white and logged.
	/// </summary>
	private readonly ENEMY_TYPE[] _BOSS_LIST = {	ENEMY_TYPE.ENEMY_W1_BOSS_LICH,
													ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL,
													ENEMY_TYPE.ENEMY_W1_BOSS_CTHULU,
													ENEMY_TYPE.ENEMY_W2_BOSS_DAGON,
													ENEMY_TYPE.ENEMY_W2_BOSS_FLESHBLOB,
													ENEMY_TYPE.ENEMY_W7_BOSS_CHITNORQUEEN,
													ENEMY_TYPE.ENEMY_W3_BOSS_BEHOLDER_PUKELORD,
													ENEMY_TYPE.ENEMY_W3_BOSS_EMBALMER,
													ENEMY_TYPE.ENEMY_W4_BOSS_MINOTAUR,
													ENEMY_TYPE.ENEMY_W4_BOSS_PRINCE,
													ENEMY_TYPE.ENEMY_W4_BOSS_QUEEN,
													ENEMY_TYPE.ENEMY_W1_MINIBOSS,
													ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID,
													ENEMY_TYPE.ENEMY_W2_MINIBOSS_INSANITY,
													ENEMY_TYPE.ENEMY_W3_MINIBOSS_INSANITY		};
	private Dictionary<PLAYER_TYPE, Element> _characters;
	/// <summary>
	/// Order sets each medal's x position. refreshDisplay calls _updatePlayer for ten types by
	/// name, and _characters[pPlayer] throws for any type not listed here.
	/// </summary>
	private readonly PLAYER_TYPE[] _PLAYER_LIST = { PLAYER_TYPE.SEEKER,
													PLAYER_TYPE.SCAR,
													PLAYER_TYPE.SCIENTIST,
													PLAYER_TYPE.BRAWLER,
													PLAYER_TYPE.PRIEST,
													PLAYER_TYPE.STARCREEP,
													PLAYER_TYPE.EMBALMER,
													PLAYER_TYPE.EYE,
													PLAYER_TYPE.PUMPKIN,
													PLAYER_TYPE.SKELETON_KING	};

	/// <summary>
	/// Every badge, skull, medal, label and number element, recoloured together by refreshDisplay;
	/// the slot title and save icon are not in it and are coloured separately.
	/// </summary>
	private List<Element> _saveItems;
	private Element _parent;
	private Dictionary<BADGE, Element> _badges;
	private Element _saveIcon;

	private TextLocalized _slotText;

	/// <summary>
	/// pSlot is both the key used to fetch slot data and the value that picks the title. All
	/// positions are relative to pParent.
	/// </summary>
	public SaveDisplayData(string pSlot, Element pParent)
	{
		_id = pSlot;
		_saveItems = new List<Element>();
		_values = new Dictionary<VALUE, TextLocalized>();
		_bosses = new Dictionary<ENEMY_TYPE, Element>();
		_characters = new Dictionary<PLAYER_TYPE, Element>();
		_badges = new Dictionary<BADGE, Element>();
		_parent = pParent;
		float bossRowY = 11;
		float col2X = -80;
		float col1X = 140;
		float rowY = -35;
		float statsRowY1 = -12;
		float statsRowY2 = -32;
		float badgeRow1Y = 35;
		float badgeColX = -195;
		int idx;

		// Starts empty; refreshDisplay sets either the new-game text or the slot title.
		_slotText = ConstantsUI.addGameText(pParent, string.Empty, TextAnchor.MiddleCenter);
		_slotText.x = badgeColX;
		_slotText.y = rowY;
		_slotText.z = -5;

		// Save icon sits 40 to the right of the title, at x = -155, on the same row.
		_saveIcon = new Element(ASSET.TintSprite, SPRITE.NONE, string.Empty, badgeColX + 40, rowY, -5, 0, 0, 0, 2);
		_saveIcon.setSprite(SPRITE.menu_icons_save);
		pParent.addElement(_saveIcon);

		// WIN sits alone at (-195, 0); D1, D2 and D3 form a row at y = 35 with x = -215, -195 and
		// -175.
		_addBadge(BADGE.WIN, badgeColX, 0);
		_addBadge(BADGE.D1, badgeColX-_TROPHY_SPREAD, badgeRow1Y);
		_addBadge(BADGE.D2, badgeColX, badgeRow1Y);
		_addBadge(BADGE.D3, badgeColX+_TROPHY_SPREAD, badgeRow1Y);

		_addText(VALUE.WINS, "save_win", col2X, rowY);
		_addText(VALUE.TIME, "save_time", col1X, statsRowY2);
		_addText(VALUE.LOSSES, "save_lose", col2X, statsRowY1);
		_addText(VALUE.ENDLESS, "save_endless", col1X, statsRowY1);
		_addText(VALUE.DISCOVERIES, "save_discoveries", col2X, bossRowY);
		// Label at x = 22, with ten medals stepping 20 from x = 33 to 213, one unit below the
		// label row.
		_addText(VALUE.CHARACTERS, "save_chars", 22, bossRowY);
		for (idx = 0; idx < _PLAYER_LIST.Length; idx++)
		{
			_addCharacter(_PLAYER_LIST[idx], 33 + _TROPHY_SPREAD * idx, bossRowY-1);
		}
		_addText(VALUE.BOSSES, "save_bosses", col2X, badgeRow1Y);
		for (idx = 0; idx < _BOSS_LIST.Length; idx++)
		{
			_addBoss(_BOSS_LIST[idx], col2X + 12 + _TROPHY_SPREAD * idx, badgeRow1Y-1);
		}
	}

	public void dispose()
	{
		_id = null;
		_values = null;
		_bosses = null;
		_saveItems = null;
		_saveIcon = null;
		_parent = null;
		_slotText = null;
		_characters = null;
	}

	/// <summary>
	/// Creates a skull element and registers it in three places: _saveItems, the parent, and
	/// _bosses for _updateBoss. Its colour is set only later by refreshDisplay.
	/// </summary>
	private void _addBoss(ENEMY_TYPE pType, float pX, float pY)
	{
		Element boss = new Element(ASSET.NONE, SPRITE.menu_icons_skull, string.Empty, pX, pY, -1, 0, 0, 0, 2);
		_saveItems.Add(boss);
		_parent.addElement(boss);
		_bosses.Add(pType, boss);
		boss = null;
	}

	/// <summary>
	/// Same as _addBoss but with a medal sprite, registered in _characters for _updatePlayer.
	/// </summary>
	private void _addCharacter(PLAYER_TYPE pType, float pX, float pY)
	{
		Element boss = new Element(ASSET.NONE, SPRITE.menu_icons_medal1, string.Empty, pX, pY, -1, 0, 0, 0, 2);
		_saveItems.Add(boss);
		_parent.addElement(boss);
		_characters.Add(pType, boss);
		boss = null;
	}

	/// <summary>
	/// Every badge uses the medal sprite at scale 2 except WIN, which uses the large star at scale
	/// 1.5. A second call with the same badge throws in _badges.Add.
	/// </summary>
	private void _addBadge(BADGE pBadge, float pX, float pY)
	{

		SPRITE sprite = SPRITE.menu_icons_medal2;
		float scale = 2f;
		switch (pBadge)
		{
			case BADGE.WIN:
				sprite = SPRITE.menu_icons_star_large;
				scale = 1.5f;
				break;
		}
		Element badge = new Element(ASSET.NONE, sprite, string.Empty, pX, pY, -1, 0f, 0, 0, scale);
		_saveItems.Add(badge);
		_parent.addElement(badge);
		_badges.Add(pBadge, badge);
		badge = null;
	}


	/// <summary>
	/// Creates a right-anchored label ending at pX and a left-anchored number starting 3 to its
	/// right, or 4 for WINS, so both read as one line. For WINS at x = -80 the number begins at
	/// -76.
	/// </summary>
	private void _addText(VALUE pVal, string pId, float pX, float pY)
	{
		TextLocalized z;
		// Label (Not Value)
		z = new TextLocalized(pId, TextAnchor.MiddleRight, 0, 0, 0, pX, pY,-1);
		_parent.addElement(z);
		_saveItems.Add(z);
		z = null;

		//Be careful here. has to be floats since the original value may be odd.
		float valX = pX + 3f;
		switch (pVal)
		{
			case VALUE.WINS:
				valX += 1;
				break;
		}

		// Value
		z = new TextLocalized("misc_number", TextAnchor.MiddleLeft, 0, 0, 0, valX, pY);
		// The number starts blank: the misc_number format with empty data.
		z.setText("misc_number", string.Empty);
		_parent.addElement(z);
		_saveItems.Add(z);
		_values.Add(pVal, z);
		z = null;
	}

	/// <summary>
	/// A VALUE that has no number text is ignored. pLoc picks the localised format; WINS passes
	/// save_large_data.
	/// </summary>
	private void _setValue(VALUE pVal, string pData, string pLoc="misc_number")
	{
		if (!_values.ContainsKey(pVal))
		{
			return;
		}
		_values[pVal].setText(pLoc, pData);
	}

	/// <summary>
	/// Pools four categories into one ratio where every entry counts once: achieved unlocks,
	/// identified tracked items, non-hidden bestiary entries killed at least once, and eight
	/// visited worlds. Larger categories therefore weigh more. For example 10/20 unlocks, 15/50
	/// items, 5/22 enemies and 4/8 worlds give 34/100, passed to WMUtils.ratioToPercent.
	/// </summary>
	private string _discoveries(DataSlot pSlot)
	{
		int numerator = 0;
		int denominator = 0;

		//Check unlocks.
		var unlocks = pSlot.getUnlockList();
		foreach (var unlock in unlocks)
		{
			++denominator;
			if (pSlot.getUnlockStatus(unlock.unlockType()))
			{
				++numerator;
			}
		}

		unlocks = null;


		//Check identified items.
		var itemAr = WMUtils.getEnumList<ITEM>();
		// Each item is checked against every entry in this list, and any match leaves it out of
		// both the count and the total.
		var nonTrackedItems = ConstantsItems.instance.NON_TRACKED_ITEMS;
		var filteredItems = new List<ITEM>();
		bool excluded = false;

		for (int itemI=0; itemI < itemAr.Length; itemI++)
		{
			excluded=false;
			for (int filterI=0; filterI < nonTrackedItems.Length; filterI++)
			{
				if (itemAr[itemI] == nonTrackedItems[filterI])
				{
					excluded = true;
					break;
				}
			}
			if (excluded)
			{
				continue;
			}
			filteredItems.Add(itemAr[itemI]);
		}
		itemAr = null;
		nonTrackedItems = null;

		foreach (var item in filteredItems)
		{
			++denominator;
			if (pSlot.getItemIdentified(item))
			{
				++numerator;
			}
		}

		filteredItems = null;


		//Check bestiary.
		var bestiaryAr = new List<BestiaryData>();
		var bestiaryDict = ConstantsGameplay.instance.bestiary;

		// Hidden entries are left out of the numerator and the denominator alike.
		foreach (var bestiaryData in bestiaryDict.Values)
		{
			if (bestiaryData.hidden)
			{
				continue;
			}
			bestiaryAr.Add(bestiaryData);
		}

		foreach(var bestiaryData in bestiaryAr)
		{
			++denominator;
			if (pSlot.getEnemyKillCount(bestiaryData.type) > 0)
			{
				++numerator;
			}
		}


		bestiaryAr = null;
		bestiaryDict = null;

		#region World Locations / Overworld

		// These eight calls always add 8 to the total, whatever the slot holds.
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD1, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD2, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD3, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD4, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD5, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD6, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.WORLD7, ref numerator, ref denominator);
		_incrementWorldVisits(pSlot, WORLD_DEF.BRANCH_DUNGEON_1, ref numerator, ref denominator);

		#endregion // World Locations / Overworld

		return WMUtils.ratioToPercent(numerator, denominator);
	}

	/// <summary>
	/// Adds one to the total for the world, and one to the count only when it has at least one
	/// visit.
	/// </summary>
	private void _incrementWorldVisits(DataSlot pData, WORLD_DEF pWorld, ref int pVal, ref int pTotal)
	{
		++pTotal;
		if (pData.getWorldVisits(pWorld) > 0)
		{
			++pVal;
		}
	}

	/// <summary>
	/// A boss never killed gets a translucent grey (alpha 64); a killed boss gets its own opaque
	/// colour, with PRINCE and QUEEN sharing one. pType must be in _BOSS_LIST or the indexer
	/// throws.
	/// </summary>
	private void _updateBoss(DataSlot pSlot, ENEMY_TYPE pType)
	{
		if (pSlot.getEnemyKillCount(pType) < 1)
		{
			_bosses[pType].setColorInt(128, 128, 128, 64);
			return;
		}

		switch (pType)
		{
			case ENEMY_TYPE.ENEMY_W1_BOSS_LICH:
				_bosses[pType].setColorInt(102, 102, 102, 255);
				break;

			case ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL:
				_bosses[pType].setColorInt(10, 143, 204, 255);
				break;

			case ENEMY_TYPE.ENEMY_W1_BOSS_CTHULU:
				_bosses[pType].setColorInt(102, 255, 102, 255);
				break;

			case ENEMY_TYPE.ENEMY_W2_BOSS_DAGON:
				_bosses[pType].setColorInt(102, 51, 102, 255);
				break;

			case ENEMY_TYPE.ENEMY_W2_BOSS_FLESHBLOB:
				_bosses[pType].setColorInt(173, 18, 88, 255);
				break;

			case ENEMY_TYPE.ENEMY_W7_BOSS_CHITNORQUEEN:
				_bosses[pType].setColorInt(56, 49, 53, 255);
				break;

			case ENEMY_TYPE.ENEMY_W3_BOSS_BEHOLDER_PUKELORD:
				_bosses[pType].setColorInt(104, 127, 153, 255);
				break;

			case ENEMY_TYPE.ENEMY_W3_BOSS_EMBALMER:
				_bosses[pType].setColorInt(204, 102, 0, 255);
				break;

			case ENEMY_TYPE.ENEMY_W4_BOSS_MINOTAUR:
				_bosses[pType].setColorInt(255, 204, 153, 255);
				break;

			case ENEMY_TYPE.ENEMY_W4_BOSS_PRINCE:
				_bosses[pType].setColorInt(87, 153, 134, 255);
				break;

			case ENEMY_TYPE.ENEMY_W4_BOSS_QUEEN:
				_bosses[pType].setColorInt(87, 153, 134, 255);
				break;

			case ENEMY_TYPE.ENEMY_W1_MINIBOSS:
				_bosses[pType].setColorInt(0, 179, 120, 255);
				break;

			case ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID:
				_bosses[pType].setColorInt(85, 242, 250, 255);
				break;

			case ENEMY_TYPE.ENEMY_W2_MINIBOSS_INSANITY:
				_bosses[pType].setColorInt(128, 85, 128, 255);
				break;

			case ENEMY_TYPE.ENEMY_W3_MINIBOSS_INSANITY:
				_bosses[pType].setColorInt(0, 153, 204, 255);
				break;

			default:
				Debug.Log("UNHANDLED BOSS: " + pType.ToString());
				_bosses[pType].setColorInt(255, 255, 255, 255);
				break;
		}

	}

	/// <summary>
	/// WIN shows the highest tier reached, checked in order: any insanity win, then
	/// DESECRATION_WIN_MAX of 3, 2 or 1, then any win. D1 to D3 light up only once that maximum
	/// reaches their level, reusing the WIN tier colours. A badge meeting no condition falls
	/// through to translucent grey. With a maximum of 2 and no insanity win: WIN and D2 are dark
	/// blue, D1 is light blue and D3 is grey.
	/// </summary>
	private void _updateBadge(BADGE pBadge, DataSlot pSlot)
	{
		if (!_badges.ContainsKey(pBadge))
		{
			return;
		}

		switch (pBadge)
		{
			case BADGE.WIN:
				if (pSlot.getProgress(SAVE_PROGRESS.INSANITY_WINS) > 0)
				{
					_badges[pBadge].setColorInt(255, 0, 0, 255);
					return;
				}
				else if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 3)
				{
					_badges[pBadge].setColorInt(172, 68, 153, 255);
					return;
				}
				else if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 2)
				{
					_badges[pBadge].setColorInt(34, 63, 153, 255);
					return;
				}
				else if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 1)
				{
					_badges[pBadge].setColorInt(58, 198, 239, 255);
					return;
				}
				else if (pSlot.getProgress(SAVE_PROGRESS.WINS) > 0)
				{
					_badges[pBadge].setColorInt(255, 220, 56, 255);
					return;
				}

				break;

			case BADGE.D1:
				if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 1)
				{
					_badges[pBadge].setColorInt(58, 198, 239, 255);
					return;
				}
				break;

			case BADGE.D2:
				if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 2)
				{
					_badges[pBadge].setColorInt(34, 63, 153, 255);
					return;
				}
				break;

			case BADGE.D3:
				if (pSlot.getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX) >= 3)
				{
					_badges[pBadge].setColorInt(172, 68, 153, 255);
					return;
				}
				break;
		}

		_badges[pBadge].setColorInt(128, 128, 128, 64);
	}

	/// <summary>
	/// UNLOCK.NONE marks a character with no unlock to check, so it is always coloured. Otherwise a
	/// locked character gets translucent grey.
	/// </summary>
	private void _updatePlayer(PLAYER_TYPE pPlayer, UNLOCK pUnlock, DataSlot pSlot)
	{
		if (pUnlock != UNLOCK.NONE && !pSlot.getUnlockStatus(pUnlock))
		{
			_characters[pPlayer].setColorInt(128, 128, 128, 64);
			return;
		}

		switch (pPlayer)
		{
			case PLAYER_TYPE.SEEKER:
				_characters[pPlayer].setColorInt(0, 153, 102, 255);
				break;

			case PLAYER_TYPE.SCAR:
				_characters[pPlayer].setColorInt(255, 51, 0, 255);
				break;

			case PLAYER_TYPE.SCIENTIST:
				_characters[pPlayer].setColorInt(136, 93, 196, 255);
				break;

			case PLAYER_TYPE.PRIEST:
				_characters[pPlayer].setColorInt(200, 200, 200, 255);
				break;

			case PLAYER_TYPE.BRAWLER:
				_characters[pPlayer].setColorInt(190, 0, 0, 255);
				break;

			case PLAYER_TYPE.STARCREEP:
				_characters[pPlayer].setColorInt(0, 204, 255, 255);
				break;

			case PLAYER_TYPE.EMBALMER:
				_characters[pPlayer].setColorInt(255, 153, 0, 255);
				break;

			case PLAYER_TYPE.SKELETON_KING:
				_characters[pPlayer].setColorInt(51, 153, 102, 255);
				break;

			case PLAYER_TYPE.EYE:
				_characters[pPlayer].setColorInt(128, 85, 128, 255);
				break;

			case PLAYER_TYPE.PUMPKIN:
				_characters[pPlayer].setColorInt(255, 153, 51, 255);
				break;

			default:
				Debug.Log("UNHANDLED PLAYER!");
				_characters[pPlayer].setColorInt(255, 255, 255, 255);
				break;
		}

	}

	/// <summary>
	/// Fetches the slot data again on every call, so repeated calls follow any change to the save.
	/// </summary>
	public void refreshDisplay()
	{
		bool isNew;
		DataSlot slot = ConstantsPlayer.instance.getNewSlotData(_id, out isNew);

		// A new slot shows the new-game text, a fully transparent save icon and all items in
		// translucent grey. The stats are still filled in, but bosses, characters and badges are
		// not tinted one by one, so they stay grey.
		if (isNew)
		{
			_slotText.setText("save_new_game");
			_saveIcon.setColorInt(128, 128, 128, 0);
			foreach (var item in _saveItems)
			{
				item.setColorInt(128, 128, 128, 64);
			}
			_setValue(VALUE.WINS, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.WINS)), "save_large_data");
			_setValue(VALUE.LOSSES, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.LOSSES)));
			_setValue(VALUE.TIME, WMUtils.timeString(slot.totalPlayTime));
			_setValue(VALUE.ENDLESS, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.MAX_ENDLESS_DEPTH)));
			_setValue(VALUE.DISCOVERIES, _discoveries(slot));
			return;
		}

		// The title key follows the slot id; any id other than the three shown leaves an empty
		// key.
		string titleText = string.Empty;
		switch (_id)
		{
			case "slot1":
				titleText = "save_slot1";
				break;

			case "slot2":
				titleText = "save_slot2";
				break;

			case "slot3":
				titleText = "save_slot3";
				break;

		}

		_slotText.setText(titleText);

		// Cyan when ConstantsPlayer reports a saved game for this id, translucent grey otherwise.
		if (ConstantsPlayer.instance.hasSavedGame(_id))
		{
			_saveIcon.setColorInt(47, 214, 250, 255);
		}
		else
		{
			_saveIcon.setColorInt(128, 128, 128, 64);
		}

		// Resets everything to light grey first; the boss, character and badge updates below then
		// overwrite their own elements. Doing this after them would wipe those tints, leaving only
		// labels and numbers light grey.
		foreach (var item in _saveItems)
		{
			item.setColorInt(200, 200, 200, 255);
		}

		_setValue(VALUE.WINS, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.WINS)), "save_large_data");
		_setValue(VALUE.LOSSES, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.LOSSES)));
		_setValue(VALUE.TIME, WMUtils.timeString(slot.totalPlayTime));
		_setValue(VALUE.ENDLESS, WMUtils.cultureString(slot.getProgress(SAVE_PROGRESS.MAX_ENDLESS_DEPTH)));
		_setValue(VALUE.DISCOVERIES, _discoveries(slot));

		for (int i = 0; i < _BOSS_LIST.Length; i++)
		{
			_updateBoss(slot, _BOSS_LIST[i]);
		}
		_updatePlayer(PLAYER_TYPE.SEEKER, UNLOCK.NONE, slot);
		_updatePlayer(PLAYER_TYPE.SCAR, UNLOCK.PLAYER_SCAR, slot);
		_updatePlayer(PLAYER_TYPE.SCIENTIST, UNLOCK.PLAYER_SCIENTIST, slot);
		_updatePlayer(PLAYER_TYPE.BRAWLER, UNLOCK.PLAYER_BRAWLER, slot);
		_updatePlayer(PLAYER_TYPE.PUMPKIN, UNLOCK.PLAYER_PUMPKIN, slot);
		_updatePlayer(PLAYER_TYPE.EMBALMER, UNLOCK.PLAYER_EMBALMER, slot);
		_updatePlayer(PLAYER_TYPE.STARCREEP, UNLOCK.PLAYER_STARCREEP, slot);
		_updatePlayer(PLAYER_TYPE.PRIEST, UNLOCK.PLAYER_PRIEST, slot);
		_updatePlayer(PLAYER_TYPE.EYE, UNLOCK.PLAYER_EYE, slot);
		_updatePlayer(PLAYER_TYPE.SKELETON_KING, UNLOCK.PLAYER_SKELETON_KING, slot);

		_updateBadge(BADGE.WIN, slot);
		_updateBadge(BADGE.D1, slot);
		_updateBadge(BADGE.D2, slot);
		_updateBadge(BADGE.D3, slot);
		slot = null;
	}

	/// <summary>
	/// Keys of _badges; the WIN, D1, D2 and D3 cases in _updateBadge choose each badge's colour.
	/// </summary>
	private enum BADGE
	{
		WIN,
		D1,
		D2,
		D3
	}

	/// <summary>
	/// Keys of _values; each value's number text is created by _addText.
	/// </summary>
	private enum VALUE
	{
		WINS,
		LOSSES,
		TIME,
		ENDLESS,
		DISCOVERIES,
		BOSSES,
		CHARACTERS
	}
}
