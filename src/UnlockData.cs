/*
 * UnlockData keeps three bit flags in one int and supplies a default unlock test. The test
 * compares a progress value read from a DataSlot with a target, which defaults to 1 against a
 * current value of 0. Most subclasses only override the two progress hooks, the enum and the
 * sprite. A few override testUnlocked directly, which bypasses the hooks. localizedData reports
 * the same hook values for display.
 */
using UnityEngine;

//-----
public class UnlockData {
	/// <summary>
	/// Bits 1, 2 and 4 of _flags; each one has its own bool property below.
	/// </summary>
	private const int _FLAG_UNLOCK = 1 << 0;
	private const int _FLAG_NEW = 1 << 1;
	private const int _FLAG_NOTIFY = 1 << 2;
	
	//===== PROPS =====
	private int _flags;
	
	//===== PROPS =====
	public UnlockData() {
		_flags = 0;
	}
	
	//===== METHODS =====
	public virtual bool hidden() { return false; }
	
	public virtual UNLOCK unlockType() { return UNLOCK.NONE; }
	
	public virtual SPRITE itemSprite() { return SPRITE.NONE; }
	
	/// <summary>
	/// Unlocked once current progress reaches the target. A subclass with target 20 and progress 14
	/// stays locked, and the bare base class gives 0 &gt;= 1, which is false.
	/// </summary>
	public virtual bool testUnlocked(DataSlot pData) { return _currentProgressValue(pData) >= _targetProgressValue(); }
	
	protected virtual int _currentProgressValue(DataSlot pData) { return 0; }
	
	/// <summary>
	/// With the default of 1, a single recorded progress point unlocks.
	/// </summary>
	protected virtual int _targetProgressValue() { return 1; }
	
	/// <summary>
	/// Array order is target, current, then an empty string. Classes that override only
	/// testUnlocked still report these base hook values here, for example 1 and 0.
	/// </summary>
	public virtual object[] localizedData(DataSlot pData) { return new object[] { _targetProgressValue(), _currentProgressValue(pData), string.Empty }; }
	
	//===== GETTERS / SETTERS =====
	public bool flagUnlocked { get { return (_flags & _FLAG_UNLOCK) != 0; } set { _setFlag(_FLAG_UNLOCK, value); } }
	
	public bool flagNew { get { return (_flags & _FLAG_NEW) != 0; } set { _setFlag(_FLAG_NEW, value); } }
	
	public bool flagNotify { get { return (_flags & _FLAG_NOTIFY) != 0; } set { _setFlag(_FLAG_NOTIFY, value); } }
	
	/// <summary>
	/// Reads or replaces every bit at once, including any bits beyond the three named flags.
	/// </summary>
	public int flags { get { return _flags; } set { _flags = value; } }
	
	//---------------
	private void _setFlag(int pMask, bool pVal) {
		// Setting ORs the mask in, so flags 0b001 with NEW becomes 0b011. Clearing ANDs with the
		// inverted mask, so 0b101 without NOTIFY becomes 0b001. Other bits are left untouched.
		if (pVal) {
			_flags = _flags | pMask;
		} else {
			_flags = _flags & ~pMask;
		}
	}
}

//--------------
public class UnlockBrainDukeOfTheris : UnlockData {
	public UnlockBrainDukeOfTheris() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_OF_DUKE_THERIS; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_42; }

	/// <summary>
	/// Shares the BRAIN_EQUIP counter with UnlockBrainKingErminesBrain; the targets of 20 and 100
	/// mean this one always unlocks first.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.BRAIN_EQUIP); }

	protected override int _targetProgressValue() { return 20; }
}

//--------------
public class UnlockBrainGemulkesFang : UnlockData {
	public UnlockBrainGemulkesFang() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_GEMULKES_FANG; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_06; }

	protected override int _targetProgressValue() { return 30; }

	/// <summary>
	/// Counts kills of a single enemy type against the target of 30.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W2_GUG); }
}

//--------------
public class UnlockBrainInsanityReward3 : UnlockData {
	public UnlockBrainInsanityReward3() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_3; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_ennervatebrain; }

	protected override int _targetProgressValue() { return 1; }

	/// <summary>
	/// The visit counts of two boss worlds are summed, so with a target of 1 one visit to either
	/// world is enough.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getInsanityVisits(WORLD_DEF.WORLD3_BOSS_INSANITY) + pData.getInsanityVisits(WORLD_DEF.WORLD4_BOSS_INSANITY); }
}

//--------------
public class UnlockBrainInsanityReward4 : UnlockData {
	public UnlockBrainInsanityReward4() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_4; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_brainfrombeyond; }

	protected override int _targetProgressValue() { return 1; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getInsanityVisits(WORLD_DEF.WORLD6_BOSS); }
}

//--------------
public class UnlockBrainKingErminesBrain : UnlockData {
	public UnlockBrainKingErminesBrain() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_KING_ERMINES_BRAIN; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_41; }

	protected override int _targetProgressValue() { return 100; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.BRAIN_EQUIP); }
}

//--------------
public class UnlockBrainOthellosSkull : UnlockData {
	public UnlockBrainOthellosSkull() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_OTHELLOS_SKULL; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_45; }

	protected override int _targetProgressValue() { return 7; }

	/// <summary>
	/// Needs seven visits to WORLD4.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD4); }
}

//--------------
public class UnlockBrainSamhainSkull : UnlockData {
	public UnlockBrainSamhainSkull() {
	}
	
	public override UNLOCK unlockType() { return UNLOCK.ITEMS_SAMHAIN; }
	
	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_samhainskull; }
	
	/// <summary>
	/// A missing stats record counts as 0, so this stays locked until a record exists with at least
	/// one win, the inherited target.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { 
		DataPlayer ret = pData.getPlayerEndGameStats(PLAYER_TYPE.PUMPKIN);
		if (ret == null) { return 0; }
		return ret.totalWins;
	}
}

//--------------
public class UnlockBrainShadowHoundFang : UnlockData {
	public UnlockBrainShadowHoundFang() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ORGAN_BRAIN_SHADOW_HOUND_FANG; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_organ_04; }

	/// <summary>
	/// A dedicated per-item progress counter checked against the inherited target of 1.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_BRAIN_SHADOW_HOUND_FANG); }
}

//-------------------
public class UnlockDataBranchDungeons : UnlockData {
	public UnlockDataBranchDungeons() {
	}

	public override UNLOCK unlockType() { return UNLOCK.BRANCH_DUNGEONS; }

	public override SPRITE itemSprite() { return SPRITE.sprite_portal_01; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.BRANCHES_UNLOCKED); }
}

//-------------------
public class UnlockDataEliteSpawns : UnlockData {
	public UnlockDataEliteSpawns() {
	}

	/// <summary>
	/// No unlockType override, so this reports UNLOCK.NONE; it unlocks once the maximum depth
	/// progress is at least 1.
	/// </summary>
	public override SPRITE itemSprite() { return SPRITE.sprite_pickups00_44; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.DEPTH_MAX); }
}

//-------------------
public class UnlockDataEndingCutscenes : UnlockData {
	public UnlockDataEndingCutscenes() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ENDING_CUTSCENES; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups00_46; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.WINS); }
}

//-------------------
public class UnlockDataEndlessMode : UnlockData {
	public UnlockDataEndlessMode() {
	}

	public override UNLOCK unlockType() { return UNLOCK.ENDLESS_MODE; }

	public override SPRITE itemSprite() { return SPRITE.sprite_setpiece_library_terminal_difficultytoggle_05; }

	/// <summary>
	/// One visit to WORLD6 is enough under the default target.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD6); }
}

//-------------------
public class UnlockDataFirstDeath : UnlockData {
	public UnlockDataFirstDeath() {
	}

	public override UNLOCK unlockType() { return UNLOCK.FIRST_DEATH; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups00_37; }

	/// <summary>
	/// Unlocks as soon as the HAS_PLAYED progress is at least 1.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.HAS_PLAYED); }
}

//-------------------
public class UnlockDataFixtureChestBig : UnlockData {
	public UnlockDataFixtureChestBig() {
	}

	public override UNLOCK unlockType() { return UNLOCK.FIXTURE_CHEST_BIG; }

	public override SPRITE itemSprite() { return SPRITE.sprite_setpiece_chest_mega_01; }

	/// <summary>
	/// Uses the same ITEM_COUNT counter as UnlockDataTimeoutBoss, which needs only 3.
	/// </summary>
	protected override int _targetProgressValue() { return 20; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_COUNT); }
}

//----
public class UnlockDataFixtureFountainMutagen : UnlockData {
	public UnlockDataFixtureFountainMutagen() {
	}
	
	public override UNLOCK unlockType() { return UNLOCK.FIXTURE_FOUNDAIN_MUTAGEN; }

	/// <summary>
	/// Always locked through this test, so the progress hooks are never consulted, yet
	/// localizedData still reports 1 and 0 from the base hooks.
	/// </summary>
	public override bool testUnlocked(DataSlot pData) { return false; }
	
	public override SPRITE itemSprite() { return SPRITE.sprite_setpiece_mutation_01; }
}

//-------------------
public class UnlockDataHardmode : UnlockData {
	public UnlockDataHardmode() {
	}

	public override UNLOCK unlockType() { return UNLOCK.HARDMODE; }

	public override SPRITE itemSprite() { return SPRITE.sprite_setpiece_altar_01; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD2); }
}

//-------------------
public class UnlockDataRandomUnlocks : UnlockData {
	public UnlockDataRandomUnlocks() {
	}

	public override UNLOCK unlockType() { return UNLOCK.RANDOM_UNLOCKS; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups00_45; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.KILL_COUNT_BOSS); }
}

//-------------------
public class UnlockDataTimeoutBoss : UnlockData {
	public UnlockDataTimeoutBoss() {
	}

	/// <summary>
	/// The only class here that reports itself as hidden; it also keeps the default UNLOCK.NONE
	/// type.
	/// </summary>
	public override bool hidden() { return true; }

	public override SPRITE itemSprite() { return SPRITE.sprite_setpiece_chest_gold_01; }

	protected override int _targetProgressValue() { return 3; }

	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_COUNT); }
}

//-------------------
public class UnlockDataWorld4 : UnlockData {
	public UnlockDataWorld4() {
	}

	public override UNLOCK unlockType() { return UNLOCK.WORLD_4; }

	/// <summary>
	/// Tests visits to WORLD6, not WORLD4. "&gt; 0" matches the base rule with target 1, but here
	/// the hooks are bypassed.
	/// </summary>
	public override bool testUnlocked(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD6) > 0; }

	public override SPRITE itemSprite() { return SPRITE.planes_04_tartarus_unlock; }
}

//--
public class UnlockDataWorld5 : UnlockData {
	public UnlockDataWorld5() {
	}
	
	public override UNLOCK unlockType() { return UNLOCK.WORLD_5; }

	public override SPRITE itemSprite() { return SPRITE.planes_05_temple_unlock; }

	/// <summary>
	/// Opens after any visit to WORLD2, the same condition UnlockDataHardmode checks through the
	/// hooks.
	/// </summary>
	public override bool testUnlocked(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD2) > 0; }
}

//-------------------
public class UnlockDataWorld7 : UnlockData {
	public UnlockDataWorld7() {
	}

	public override UNLOCK unlockType() { return UNLOCK.WORLD_7; }

	/// <summary>
	/// Opens after any visit to WORLD3.
	/// </summary>
	public override bool testUnlocked(DataSlot pData) { return pData.getWorldVisits(WORLD_DEF.WORLD3) > 0; }

	public override SPRITE itemSprite() { return SPRITE.planes_07_grave_unlock; }
}


//--------------
public class UnlockGrimoireBloodstoneBibleOrangeTestament : UnlockData {
	public UnlockGrimoireBloodstoneBibleOrangeTestament() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_BLOODSTONE_BIBLE_ORANGE; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_big_06; }

	/// <summary>
	/// A dedicated per-item counter; any value of 1 or more unlocks.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_GRIMOIRE_BLOODSTONE_BIBLE_ORANGE); }
}

//----
public class UnlockGrimoireDreamWebMajor : UnlockData {
	public UnlockGrimoireDreamWebMajor() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_DREAM_WEB_MAJOR; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_big_16; }

	/// <summary>
	/// A dedicated per-item counter checked against the inherited target of 1.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_GRIMOIRE_DREAM_WEB_MAJOR); }
}

//-------------------
public class UnlockGrimoireGrundysTomeOfTheEye : UnlockData {
	public UnlockGrimoireGrundysTomeOfTheEye() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_GRUNDYS_TOME_OF_THE_EYE; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_01; }

	protected override int _targetProgressValue() { return 25; }

	/// <summary>
	/// Counts identified items in the slot, 25 needed.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getNumberOfIdentifiedItems(); }
}

//-------------------
public class UnlockGrimoireHelixInvectusMajor : UnlockData {
	public UnlockGrimoireHelixInvectusMajor() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_HELIX_INVECTUS_MAJOR; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_big_10; }

	protected override int _targetProgressValue() { return 25; }

	/// <summary>
	/// Elite kills, 25 needed.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.KILL_COUNT_ELITE); }
}

//-------------------
public class UnlockGrimoireMephistanensGreaterInfernum : UnlockData {
	public UnlockGrimoireMephistanensGreaterInfernum() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_MEPHISTANENS_INFERNUM; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_big_04; }

	protected override int _targetProgressValue() { return 1000; }

	/// <summary>
	/// Kills of four cultist enemy types are summed. For example, 400 + 300 + 50 + 250 reaches the
	/// 1000 target.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W2_SWAMP_CULT) + pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W5_HIGH_CULTIST) + pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_UNIQUE_CULTIST_GUARDIAN) + pData.getEnemyKillCount(ENEMY_TYPE.ENEMY_W3_BLOODCULT); }
}

//-------------------
public class UnlockGrimoireMephistanensLesserInfernum : UnlockData {
	public UnlockGrimoireMephistanensLesserInfernum() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_MEPHISTANENS_LESSER_INFERNUM; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_03; }
	/// <summary>
	/// A dedicated per-item counter checked against the inherited target of 1.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.ITEM_GRIMOIRE_MEPHISTANENS_LESSER_INFERNUM); }
}

//-------------------
public class UnlockGrimoireOctillion : UnlockData {
	public UnlockGrimoireOctillion() {
	}

	public override UNLOCK unlockType() { return UNLOCK.GRIMOIRE_OCTILLION; }

	public override SPRITE itemSprite() { return SPRITE.sprite_pickups_books_07; }

	protected override int _targetProgressValue() { return 20; }

	/// <summary>
	/// Boss kills, 20 needed. UnlockDataRandomUnlocks reads the same counter with the default
	/// target of 1, so it opens after the first boss kill.
	/// </summary>
	protected override int _currentProgressValue(DataSlot pData) { return pData.getProgress(SAVE_PROGRESS.KILL_COUNT_BOSS); }
}
