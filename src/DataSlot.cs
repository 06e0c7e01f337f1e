/*
 * Holds one save slot's persistent progress: scalar play statistics plus keyed tables for progress
 * counters, enemy kills, identified items, unlocks, potions, per-character records, world visits
 * and a queue of interstitials. The constructor starts from defaults and copies in a deserialized
 * SaveDataSlot, using an empty one when given null. Gameplay code then changes the tables through
 * the get/set/modify methods. serlializeableData flattens every table back into parallel key and
 * value lists, and dispose releases the tables. EnemyKillData and ItemIdentificationData hold the
 * per-entry flags, and PropsSaveData is a plain holder of four strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataSlot {

    // save data
    private string _name;
    private PLAYER_TYPE _defaultSkin;
    private float _totalPlayTime;
    private float _averageGameLength;
    private float _averageWinLength;
    private float _bestWinLength;
    private float _damageTaken;
    /// <summary>
    /// Holds only non-zero counters, because setProgress removes a key when its value becomes 0,
    /// and getProgress reports 0 for any absent key.
    /// </summary>
    private Dictionary<SAVE_PROGRESS,int> _saveProgress;
    /// <summary>
    /// Entries are created lazily by _checkEnemyKill, so an entry can exist with zero kills just to
    /// carry its isNew flag.
    /// </summary>
    private Dictionary<ENEMY_TYPE,EnemyKillData> _enemyKillCount;

    private Dictionary<ITEM, ItemIdentificationData> _itemsIdentified;
    /// <summary>
    /// Keys come from ConstantsGameplay.populateUnlocks when the slot is built; saved data can only
    /// change the flags of keys already present.
    /// </summary>
    private Dictionary<UNLOCK,UnlockData> _unlocks;
    private Dictionary<POTION_TYPE,int> _potionCount;
    /// <summary>
    /// One DataPlayer per character, filled from saved data or created on first use by
    /// modifyPlayerEndGameStats and incrementPlayerFloorsPassed.
    /// </summary>
    private Dictionary<PLAYER_TYPE,DataPlayer> _playerWinData;
    private Dictionary<WORLD_DEF,int> _worldVisits;
    private Dictionary<WORLD_DEF,int> _insanityVisits;
    /// <summary>
    /// First-in first-out: queueInterstitial appends, and getNextQueuedInterstitial takes from
    /// index 0.
    /// </summary>
    private List<INTERSTITIAL_ID> _queuedInterstitials;

	public DataSlot(SaveDataSlot pSaveData) {
        _name = "Player";
        _defaultSkin = PLAYER_TYPE.SEEKER;
        _averageGameLength = 0f;
        _totalPlayTime = 0f;
        _averageWinLength = 0f;
        _bestWinLength = 0f;
        _damageTaken = 0f;
        _saveProgress = new Dictionary<SAVE_PROGRESS, int>();
        _playerWinData = new Dictionary<PLAYER_TYPE, DataPlayer>();
        _worldVisits = new Dictionary<WORLD_DEF, int>();
        _insanityVisits = new Dictionary<WORLD_DEF, int>();
        _enemyKillCount = new Dictionary<ENEMY_TYPE, EnemyKillData>();
        _itemsIdentified = new Dictionary<ITEM, ItemIdentificationData>();
        _potionCount = new Dictionary<POTION_TYPE, int>();
        _unlocks = new Dictionary<UNLOCK, UnlockData>();
        // The unlock table must be populated before the saved flags are applied below, since saved
        // keys missing from this table are dropped.
        ConstantsGameplay.instance.populateUnlocks(_unlocks);
        _queuedInterstitials = new List<INTERSTITIAL_ID>();

        if (pSaveData == null) {
            pSaveData = new SaveDataSlot();
        }

        if (pSaveData != null) {
            // have save data, copy
            // save file already deserialized
            _name = pSaveData.name;
            _defaultSkin = pSaveData.defaultSkin;
            _averageGameLength = pSaveData.averageGameLength;
            _averageWinLength = pSaveData.averageWinLength;
            _bestWinLength = pSaveData.bestWinLength;
            _totalPlayTime = pSaveData.totalPlayTime;
            _damageTaken = pSaveData.damageTaken;
                        
            // stored progress
            for(int i=0; i<pSaveData.saveProgressKeys.Count; i++) {
                setProgress(pSaveData.saveProgressKeys[i], pSaveData.saveProgressValues[i]);
            }
            for (int i = 0; i < pSaveData.enemyKillKeys.Count; i++) {
                // setEnemyKillCount creates entries marked new, so each saved enemy is first
                // cleared to not-new. Only the enemyKillNew list below marks entries new again.
                setEnemyKillCount(pSaveData.enemyKillKeys[i], pSaveData.enemyKillValues[i], pSaveData.enemyKillEliteValues[i]);
                setEnemyNew(pSaveData.enemyKillKeys[i], false);
            }
            for (int i = 0; i < pSaveData.enemyKillNew.Count; i++) {
                // A type listed here but not among the kill keys gets a fresh entry with zero
                // kills, which getNumberOfIdentifiedEnemies does not count.
                setEnemyNew(pSaveData.enemyKillNew[i], true);
            }
            for (int i = 0; i < pSaveData.itemIdentified.Count; i++) {
                setItemIdentified(pSaveData.itemIdentified[i], true);
                // Identified items are cleared to not-new, and itemNew then re-flags entries. An
                // item only in itemNew gets an entry that stays unidentified.
                setItemIdentifiedNew(pSaveData.itemIdentified[i], false);
            }
            for (int i = 0; i < pSaveData.itemNew.Count; i++) {
                setItemIdentifiedNew(pSaveData.itemNew[i], true);
            }
            // populate unlocks
            for (int i = 0; i < pSaveData.unlockKeys.Count; i++) {
                UNLOCK lUnlock = pSaveData.unlockKeys[i];
                if (_unlocks.ContainsKey(lUnlock)) {
                    _unlocks[lUnlock].flags = pSaveData.unlockValues[i];
                }
            }
            // collected potions
            for (int i = 0; i < pSaveData.potionKeys.Count; i++) {
                setPotionCount(pSaveData.potionKeys[i], pSaveData.potionValues[i]);
            }
            // world visits
            for (int i = 0; i < pSaveData.worldVisitKeys.Count; i++) {
                modifyWorldVisits(pSaveData.worldVisitKeys[i], pSaveData.worldVisitValues[i]);
            }
            // When the two insanity lists differ in length, the whole table is skipped and every
            // insanity count reads 0.
            if (pSaveData.worldInsanityValues.Count == pSaveData.worldInsanityKeys.Count) {
                // insanity visits
                for (int i = 0; i < pSaveData.worldInsanityKeys.Count; i++) {
                    modifyInsanityVisits(pSaveData.worldInsanityKeys[i], pSaveData.worldInsanityValues[i]);
                }
            }
            // queued interstitials
            for (int i = 0; i < pSaveData.queuedInterstitials.Count; i++) {
                _queuedInterstitials.Add(pSaveData.queuedInterstitials[i]);
            }
            // player data
            int lStartIndex = 0;
            int lEndIndex = 0;
            DataPlayer lPlayerData;
            for (int i = 0; i < pSaveData.playerKeys.Count; i++) {
                // player win data
                lPlayerData = new DataPlayer(null);
                _playerWinData.Add(pSaveData.playerKeys[i], lPlayerData);
                // play time
                lPlayerData.timePlayed = pSaveData.playerTimeValues[i];
                // floors passed
                if (pSaveData.playerFloorsPassed.Count > 0) {
                    lPlayerData.totalFloorsPassed = pSaveData.playerFloorsPassed[i];
                }
                // wins and runs
                lStartIndex = pSaveData.playerStartIndex[i];
                // Example: start indices [0, 3] with five run values give character 0 entries 0..2
                // and character 1 entries 3..4. Each slice is stored at desecration levels counted
                // from 0.
                lEndIndex = pSaveData.playerRunValues.Count;
                if (i + 1 < pSaveData.playerKeys.Count) {
                    lEndIndex = pSaveData.playerStartIndex[i + 1];
                }
                int lIndex = 0;
                for (int j = lStartIndex; j < lEndIndex; j++) {
                    lPlayerData.setRunsAtDesecration(lIndex, pSaveData.playerRunValues[j]);
                    lPlayerData.setWinsAtDesecration(lIndex, pSaveData.playerWinValues[j]);
                    lIndex++;
                }
                lPlayerData = null;
            }           
            // per player data with serialization
            for (int i = 0; i < pSaveData.dataPlayerKeys.Count; i++) {
                PLAYER_TYPE lKey = pSaveData.dataPlayerKeys[i];
                SaveDataPlayer lSerialized = WMUtils.deserialize<SaveDataPlayer>(pSaveData.dataPlayerValues[i], false);
                lPlayerData = new DataPlayer(lSerialized);
                _playerWinData.Add(lKey, lPlayerData);
                lPlayerData = null;
                lSerialized = null;
            }
        }
    }

    /// <summary>
    /// Each DataPlayer is disposed before the references are dropped; afterwards every other member
    /// would hit a null table, so the slot must not be used again.
    /// </summary>
    public void dispose() {
        foreach (DataPlayer lData in _playerWinData.Values) {
            lData.dispose();
        }
        _playerWinData = null;

        _saveProgress = null;
        _enemyKillCount = null;
        _itemsIdentified = null;
        _unlocks = null;
        _potionCount = null;
        _name = null;
        _worldVisits = null;
        _queuedInterstitials = null;
        _insanityVisits = null;
    }

    /// <summary>
    /// Builds a fresh SaveDataSlot whose key and value lists are appended in the same loop, so
    /// index i of each pair matches. Per-character data is written only in the serialized
    /// dataPlayer form, never in the flat playerKeys layout that the constructor also accepts.
    /// </summary>
    public SaveDataSlot serlializeableData() {
        SaveDataSlot lReturn = new SaveDataSlot();
        lReturn.name = _name;
        lReturn.defaultSkin = _defaultSkin;
        lReturn.averageGameLength = _averageGameLength;
        lReturn.averageWinLength = _averageWinLength;
        lReturn.bestWinLength = _bestWinLength;
        lReturn.totalPlayTime = _totalPlayTime;
        lReturn.damageTaken = _damageTaken;
        // progress
        foreach (SAVE_PROGRESS lKey in _saveProgress.Keys) {
            lReturn.saveProgressKeys.Add(lKey);
            lReturn.saveProgressValues.Add(_saveProgress[lKey]);
        }
        // enemies
        EnemyKillData lKillData;
        foreach (ENEMY_TYPE lKey in _enemyKillCount.Keys) {
            lKillData = _enemyKillCount[lKey];
            lReturn.enemyKillKeys.Add(lKey);
            lReturn.enemyKillValues.Add(lKillData.kills);
            lReturn.enemyKillEliteValues.Add(lKillData.eliteKills);
            // Kill counts are written for every entry, while only entries still flagged new are
            // also listed in enemyKillNew, matching how the constructor restores the flag.
            if (lKillData.isNew) {
                lReturn.enemyKillNew.Add(lKey);
            }
        }
        lKillData = null;
        // items
        ItemIdentificationData lItemData;
        foreach (ITEM lKey in _itemsIdentified.Keys) {
            lItemData = _itemsIdentified[lKey];
            // Identified and new are written independently, so an unidentified item can still be
            // saved as new.
            if (lItemData.identified) {
                lReturn.itemIdentified.Add(lKey);
            }
            if (lItemData.isNew) {
                lReturn.itemNew.Add(lKey);
            }
        }
        lItemData = null;
        // unlocks
        foreach (UNLOCK lUnlock in _unlocks.Keys) {
            lReturn.unlockKeys.Add(lUnlock);
            lReturn.unlockValues.Add(_unlocks[lUnlock].flags);
        }
        // potions
        foreach (POTION_TYPE lType in _potionCount.Keys) {
            lReturn.potionKeys.Add(lType);
            lReturn.potionValues.Add(_potionCount[lType]);
        }
        // player data
        foreach (PLAYER_TYPE lType in _playerWinData.Keys) {
            lReturn.dataPlayerKeys.Add(lType);
            // have to serialize into big string because only basic structures are supported
            lReturn.dataPlayerValues.Add(WMUtils.serialize<SaveDataPlayer>(_playerWinData[lType].serlializeableData(), false));
        }

        // worlds
        foreach (WORLD_DEF lDef in _worldVisits.Keys) {
            lReturn.worldVisitKeys.Add(lDef);
            lReturn.worldVisitValues.Add(_worldVisits[lDef]);
        }

        // insanity worlds
        foreach (WORLD_DEF lDef in _insanityVisits.Keys) {
            lReturn.worldInsanityKeys.Add(lDef);
            lReturn.worldInsanityValues.Add(_insanityVisits[lDef]);
        }

        // interstitials
        for (int i = 0; i < _queuedInterstitials.Count; i++) {
            lReturn.queuedInterstitials.Add(_queuedInterstitials[i]);
        }

        return lReturn;
    }

    public string name {
        get { return _name; }
        set { _name = value; }
    }

    public PLAYER_TYPE defaultSkin {
        get { return _defaultSkin; }
        set { _defaultSkin = value; }
    }

    public float bestWinLength {
        get { return _bestWinLength; }
        set { _bestWinLength = value; }
    }

    public float totalPlayTime {
        get { return _totalPlayTime; }
        set { _totalPlayTime = value; }
    }

    /// <summary>
    /// Read-only from outside; it only grows or shrinks through modifyDamageTaken.
    /// </summary>
    public float damageTaken {
        get { return _damageTaken; }
    }

    public void modifyDamageTaken(float pAmt) {
        _damageTaken += pAmt;
    }

    public float averageGameLength {
        get { return _averageGameLength; }
        // Keeps a running average in which each new value counts for half. Example: starting at 0,
        // setting 100 gives 100, then 200 gives 150, then 50 gives 100. A current average of
        // exactly 0 is replaced outright by the next value.
        set {
            if (_averageGameLength == 0) {
                _averageGameLength = value;
            } else {
                _averageGameLength = (_averageGameLength + value) * 0.5f;
            }
        }
    }

    public float averageWinLength {
        get { return _averageWinLength; }
        // Same half-weight running average as averageGameLength, applied to winning runs.
        set {
            if (_averageWinLength == 0) {
                _averageWinLength = value;
            } else {
                _averageWinLength = (_averageWinLength + value) * 0.5f;
            }
        }
    }

    /// <summary>
    /// Returns a new list, so callers can change it without touching the table. Entries whose
    /// hidden() is true are left out.
    /// </summary>
    public List<UnlockData> getUnlockList() {
        List<UnlockData> lReturn = new List<UnlockData>();
        foreach (UnlockData lData in _unlocks.Values) {
            if (lData.hidden()) {
                continue;
            }
            lReturn.Add(lData);
        }
        return lReturn;
    }

    /// <summary>
    /// Returns the live UnlockData, so changing its flags changes this slot's state; absent keys
    /// give null.
    /// </summary>
    public UnlockData getUnlockData(UNLOCK pData) {
        if (!_unlocks.ContainsKey(pData)) {
            return null;
        }
        return _unlocks[pData];
    }

    /// <summary>
    /// UNLOCK.NONE counts as unlocked without a table lookup, and keys outside the table count as
    /// locked. Otherwise the entry's own test runs against this slot.
    /// </summary>
    public bool getUnlockStatus(UNLOCK pUnlock) {
        if (pUnlock == UNLOCK.NONE) {
            return true;
        }
        if (!_unlocks.ContainsKey(pUnlock)) {
            return false;
        }
        return _unlocks[pUnlock].testUnlocked(this);
    }

    /// <summary>
    /// Checks the same unlocked-and-notify condition that getUnlockDisplayListAndMarkNotified
    /// consumes, without clearing anything.
    /// </summary>
    public bool hasNewUnlockNotifications() {
        foreach (UnlockData lData in _unlocks.Values) {
            if (lData.flagUnlocked && lData.flagNotify) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears flagNotify on each entry it returns, so a second call returns an empty list until
    /// testGameplayUnlocks flags new entries.
    /// </summary>
    public List<UnlockData> getUnlockDisplayListAndMarkNotified() {
        List<UnlockData> lReturn = new List<UnlockData>();
        foreach (UnlockData lData in _unlocks.Values) {
            if (lData.flagUnlocked && lData.flagNotify) {
                lReturn.Add(lData);
                lData.flagNotify = false;
            }
        }
        return lReturn;
    }

    /// <summary>
    /// Tests each entry against ConstantsPlayer.instance.slotData rather than this instance. Flags
    /// are set only on the first transition to unlocked, and flagUnlocked is never cleared here.
    /// </summary>
    public void testGameplayUnlocks() {
        foreach (UnlockData lData in _unlocks.Values) {
            if (lData.testUnlocked(ConstantsPlayer.instance.slotData)) {
                // unlocked
                if (!lData.flagUnlocked) {
                    // newly unlocked
                    lData.flagUnlocked = true;
                    lData.flagNew = true;
                    lData.flagNotify = true;
                }
            }
        }
    }
	
    /// <summary>
    /// Returns the value it stored. A value of 0 removes the key, so it is also absent from the
    /// saved progress lists.
    /// </summary>
    public int setProgress(SAVE_PROGRESS pId, int pVal) {
        if (pVal == 0) {
            if (_saveProgress.ContainsKey(pId)) {
                _saveProgress.Remove(pId);
            }
        } else {
            if (!_saveProgress.ContainsKey(pId)) {
                _saveProgress.Add(pId, pVal);
            } else {
                _saveProgress[pId] = pVal;
            }
        }
        return pVal;
    }

    /// <summary>
    /// Adds to the current value, with missing keys read as 0. Example: a counter at 5 modified by
    /// -5 becomes 0 and is removed from the table.
    /// </summary>
    public int modifyProgress(SAVE_PROGRESS pId, int pAmt) {
        return setProgress(pId, getProgress(pId) + pAmt);
    }

    public int getProgress(SAVE_PROGRESS pId) {
        if (!_saveProgress.ContainsKey(pId)) {
            return 0;
        }
        return _saveProgress[pId];
    }

    /// <summary>
    /// Find-or-create helper shared by the enemy setters; a new entry starts with zero kills and is
    /// flagged new.
    /// </summary>
    private EnemyKillData _checkEnemyKill(ENEMY_TYPE pType) {
        if (!_enemyKillCount.ContainsKey(pType)) {
            _enemyKillCount.Add(pType, new EnemyKillData());
        }
        return _enemyKillCount[pType];
    }

    /// <summary>
    /// Adds to both counters at once; negative amounts lower them, and no lower bound is applied.
    /// </summary>
    public void modifyEnemyKillCount(ENEMY_TYPE pType, int pAmt, int pEliteAmt) {
        EnemyKillData lKillData = _checkEnemyKill(pType);
        lKillData.kills += pAmt;
        lKillData.eliteKills += pEliteAmt;
        lKillData = null;
    }

    public void setEnemyKillCount(ENEMY_TYPE pType, int pAmt, int pEliteAmt) {
        EnemyKillData lKillData = _checkEnemyKill(pType);
        lKillData.kills = pAmt;
        lKillData.eliteKills = pEliteAmt;
        lKillData = null;
    }

    public void setEnemyNew(ENEMY_TYPE pType, bool pNew) {
        EnemyKillData lKillData = _checkEnemyKill(pType);
        lKillData.isNew = pNew;
        lKillData = null;
    }

    /// <summary>
    /// Missing enemy types read as zero kills, without creating an entry.
    /// </summary>
    public int getEnemyKillCount(ENEMY_TYPE pType) {
        if (!_enemyKillCount.ContainsKey(pType)) {
            return 0;
        }
        return _enemyKillCount[pType].kills;
    }

    public int getEnemyEliteKillCount(ENEMY_TYPE pType) {
        if (!_enemyKillCount.ContainsKey(pType)) {
            return 0;
        }
        return _enemyKillCount[pType].eliteKills;
    }

    public bool getEnemyNew(ENEMY_TYPE pType) {
        if (!_enemyKillCount.ContainsKey(pType)) {
            return false;
        }
        return _enemyKillCount[pType].isNew;
    }

    /// <summary>
    /// Counts only entries with at least one normal kill; entries with only elite kills, or created
    /// just for the new flag, are not counted.
    /// </summary>
    public int getNumberOfIdentifiedEnemies() {
        int lReturn = 0;
        foreach (ENEMY_TYPE lType in _enemyKillCount.Keys) {
            if (_enemyKillCount[lType].kills > 0) {
                lReturn++;
            }
        }
        return lReturn;
    }

    /// <summary>
    /// Find-or-create helper; a new entry starts unidentified and flagged new.
    /// </summary>
    private void _checkItem(ITEM pItem) {
        if (!_itemsIdentified.ContainsKey(pItem)) {
            _itemsIdentified.Add(pItem, new ItemIdentificationData());
        }
    }

    public void setItemIdentified(ITEM pItem, bool pVal) {
        _checkItem(pItem);        
        _itemsIdentified[pItem].identified = pVal;
    }

    public bool getItemIdentified(ITEM pItem) {
        if (!_itemsIdentified.ContainsKey(pItem)) {
            return false;
        }
        return _itemsIdentified[pItem].identified;
    }

    public void setItemIdentifiedNew(ITEM pItem, bool pVal) {
        _checkItem(pItem);
        _itemsIdentified[pItem].isNew = pVal;
    }

    public bool getItemIdentifiedNew(ITEM pItem) {
        if (!_itemsIdentified.ContainsKey(pItem)) {
            return false;
        }
        return _itemsIdentified[pItem].isNew;
    }

    public int getNumberOfIdentifiedItems() {
        int lReturn = 0;
        foreach (ITEM lKey in _itemsIdentified.Keys) {
            if (_itemsIdentified[lKey].identified) {
                lReturn++;
            }
        }
        return lReturn;
    }

    /// <summary>
    /// Overwrites the stored count; modifyPotionCount uses it to apply a delta.
    /// </summary>
    public void setPotionCount(POTION_TYPE pType, int pAmt) {
        if (!_potionCount.ContainsKey(pType)) {
            _potionCount.Add(pType, pAmt);
        } else {
            _potionCount[pType] = pAmt;
        }
    }

    public void modifyPotionCount(POTION_TYPE pType, int pAmt) {
        setPotionCount(pType, getPotionCount(pType) + pAmt);
    }

    public int getPotionCount(POTION_TYPE pType) {
        if (!_potionCount.ContainsKey(pType)) {
            return 0;
        }
        return _potionCount[pType];
    }

    /// <summary>
    /// Records one finished run for a character, creating its DataPlayer on first use. Play time
    /// accumulates, floor and score records keep only the maximum, and the insanity floor record
    /// changes only for insanity runs.
    /// </summary>
    public void modifyPlayerEndGameStats(bool pWin, int pDesecectration, PLAYER_TYPE pPlayer, float pPlayTime, int pScore, bool pInsanity, int pDepth) {
        if (!_playerWinData.ContainsKey(pPlayer)) {
            _playerWinData.Add(pPlayer, new DataPlayer(null));
        }
        DataPlayer lData = _playerWinData[pPlayer];
        lData.incrementRuns(pWin, pDesecectration);
        lData.timePlayed += pPlayTime;
        lData.maxFloor = Mathf.Max(lData.maxFloor, pDepth);
        if (pInsanity) {
            lData.maxInsanityFloor = Mathf.Max(lData.maxInsanityFloor, pDepth);
        }
        lData.maxScore = Mathf.Max(lData.maxScore, pScore);
        lData = null;
    }

    /// <summary>
    /// Returns the live DataPlayer, or null for a character with no recorded runs.
    /// </summary>
    public DataPlayer getPlayerEndGameStats(PLAYER_TYPE pPlayer) {
        if (!_playerWinData.ContainsKey(pPlayer)) {
            return null;
        }
        return _playerWinData[pPlayer];
    }

    /// <summary>
    /// Adds the amount to the world's count, starting from 0 for a world not yet in the table.
    /// </summary>
    public void modifyInsanityVisits(WORLD_DEF pDef, int pAmt) {
        if (!_insanityVisits.ContainsKey(pDef)) {
            _insanityVisits.Add(pDef, 0);
        }
        _insanityVisits[pDef] += pAmt;
    }

    public int getInsanityVisits(WORLD_DEF pDef) {
        if (!_insanityVisits.ContainsKey(pDef)) {
            return 0;
        }
        return _insanityVisits[pDef];
    }

    /// <summary>
    /// Sums the visit counts over all insanity worlds, so one world visited three times contributes
    /// 3.
    /// </summary>
    public int getNumInsanityVisits() {
        int lReturn = 0;
        foreach (int lVal in _insanityVisits.Values) {
            lReturn += lVal;
        }
        return lReturn;
    }

    public void modifyWorldVisits(WORLD_DEF pDef, int pAmt) {
        if (!_worldVisits.ContainsKey(pDef)) {
            _worldVisits.Add(pDef, 0);
        }
        _worldVisits[pDef] += pAmt;
    }

    public int getWorldVisits(WORLD_DEF pDef) {
        if (!_worldVisits.ContainsKey(pDef)) {
            return 0;
        }
        return _worldVisits[pDef];
    }

    /// <summary>
    /// Sums one desecration level's wins across all characters in the table.
    /// </summary>
    public int getWinsAtDesecration(int pDesecration) {
        int lReturn = 0;
        foreach (DataPlayer lData in _playerWinData.Values) {
            lReturn += lData.getWinsAtDesecration(pDesecration);
        }
        return lReturn;
    }

    /// <summary>
    /// Starts from 0, so an empty table or all-negative values give 0.
    /// </summary>
    public int getMaxDesecration() {
        int lReturn = 0;
        foreach (DataPlayer lData in _playerWinData.Values) {
            lReturn = Mathf.Max(lData.maxDesecration, lReturn);
        }
        return lReturn;
    }

    /// <summary>
    /// Returns the character's new floor total from DataPlayer.incrementFloorsPassed, creating the
    /// character's record first if needed.
    /// </summary>
    public int incrementPlayerFloorsPassed(PLAYER_TYPE pPlayer) {
        if (!_playerWinData.ContainsKey(pPlayer)) {
            _playerWinData.Add(pPlayer, new DataPlayer(null));
        }
        return _playerWinData[pPlayer].incrementFloorsPassed();
    }

    public int getPlayerFloorsPassed(PLAYER_TYPE pPlayer) {
        if (!_playerWinData.ContainsKey(pPlayer)) {
            return 0;
        }
        return _playerWinData[pPlayer].totalFloorsPassed;
    }

    /// <summary>
    /// Returns two columns, localized labels and their values, with one line per row, so they line
    /// up when shown side by side.
    /// </summary>
    public string[] displayStrings() {
        string[] lReturn = new string[2];
        lReturn[0] = SolterexCloud.instance.localization.getLocalizationString("save_wins") + "\n" +
                        SolterexCloud.instance.localization.getLocalizationString("save_losses") + "\n" +
                        SolterexCloud.instance.localization.getLocalizationString("save_max_depth") + "\n";
        lReturn[1] = getProgress(SAVE_PROGRESS.WINS).ToString() + "\n" +
                        getProgress(SAVE_PROGRESS.LOSSES).ToString() + "\n" +
                        getProgress(SAVE_PROGRESS.DEPTH_MAX).ToString() + "\n";
        return lReturn;
    }

    public bool hasQueuedInterstitial() {
        return _queuedInterstitials.Count > 0;
    }

    public void queueInterstitial(INTERSTITIAL_ID pId) {
        _queuedInterstitials.Add(pId);
    }

    /// <summary>
    /// Callers must check hasQueuedInterstitial first, because reading index 0 of an empty list
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public InterstitialData getNextQueuedInterstitial() {
        InterstitialData lReturn = ConstantsGameplay.instance.getInterstitial(_queuedInterstitials[0]);
        _queuedInterstitials.RemoveAt(0);
        return lReturn;
    }

    /// <summary>
    /// Fills two parallel lists, labels in pLoc and formatted values in pData, with sixteen entries
    /// each. Adding or moving a label needs the matching value at the same position.
    /// </summary>
    public void gameplayStatString(ref List<string> pLoc, ref List<string> pData) {
        int lCount = 0;
        pLoc.Clear();
        pData.Clear();
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_game_length"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_win_length"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_best_win"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_total_time_played"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_max_score"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_wins"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_losses"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_max_desecration"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_monsters_killed"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_elites_killed"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_bosses_killed"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_endless_depth"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_world_visited"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_characters"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_potions_drank"));
        pLoc.Add(SolterexCloud.instance.localization.getLocalizationString("stats_items_found"));
        pData.Add(WMUtils.timeString(averageGameLength));
        pData.Add(WMUtils.timeString(averageWinLength));
        pData.Add(WMUtils.timeString(bestWinLength));
        pData.Add(WMUtils.timeString(totalPlayTime));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.SCORE_MAX)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.WINS)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.LOSSES)));
        pData.Add(WMUtils.ratioToValue(getProgress(SAVE_PROGRESS.DESECRATION_WIN_MAX), 3f));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.KILL_COUNT)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.KILL_COUNT_ELITE)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.KILL_COUNT_BOSS)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.MAX_ENDLESS_DEPTH)));
        // Both ratio helpers write their completion flag into the same lCount.
        pData.Add(getWorldVisitRatioString(ref lCount));
        pData.Add(getCharacterUnlockRatioString(ref lCount));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.POTION_COUNT)));
        pData.Add(WMUtils.cultureString(getProgress(SAVE_PROGRESS.ITEM_COUNT)));
    }

    /// <summary>
    /// Counts eight fixed worlds as the denominator and those with at least one visit as the
    /// numerator. Example: five visited gives ratioToValue(5, 8) and leaves pComplete unchanged;
    /// pComplete is set to 1 only when all eight were visited.
    /// </summary>
    public string getWorldVisitRatioString(ref int pComplete) {
        int lCount = 0;
        int lVal = 0;
        _incrementWorldVisits(WORLD_DEF.WORLD1, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD2, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD3, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD4, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD5, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD6, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.WORLD7, ref lVal, ref lCount);
        _incrementWorldVisits(WORLD_DEF.BRANCH_DUNGEON_1, ref lVal, ref lCount);
        if (lVal >= lCount) {
            pComplete = 1;
        }
        return WMUtils.ratioToValue(lVal, lCount);
    }

    /// <summary>
    /// Every call raises the total, so the denominator equals the number of calls listed above.
    /// </summary>
    private void _incrementWorldVisits(WORLD_DEF pWorld, ref int pVal, ref int pTotal) {
        pTotal++;
        if (getWorldVisits(pWorld) > 0) {
            pVal++;
        }
    }

    /// <summary>
    /// The count starts at 1 of 1 and adds nine unlockable characters, so the total is 10. Example:
    /// three unlocked characters give ratioToValue(4, 10). pComplete is set to 1 only when all are
    /// unlocked.
    /// </summary>
    public string getCharacterUnlockRatioString(ref int pComplete) {
        int lCount = 1;
        int lVal = 1; // mc
        _incrementCharacter(UNLOCK.PLAYER_SCAR, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_PRIEST, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_BRAWLER, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_EMBALMER, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_EYE, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_SCIENTIST, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_SKELETON_KING, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_STARCREEP, ref lVal, ref lCount);
        _incrementCharacter(UNLOCK.PLAYER_PUMPKIN, ref lVal, ref lCount);
        if (lVal >= lCount) {
            pComplete = 1;
        }
        return WMUtils.ratioToValue(lVal, lCount);
    }

    /// <summary>
    /// Uses getUnlockStatus, so a character whose unlock key is missing from the table counts as
    /// locked.
    /// </summary>
    private void _incrementCharacter(UNLOCK pUnlock, ref int pVal, ref int pTotal) {
        pTotal++;
        if (getUnlockStatus(pUnlock)) {
            pVal++;
        }
    }
}

/// <summary>
/// Per-enemy record; a new entry starts with zero kills and is flagged new until cleared.
/// </summary>
public class EnemyKillData {
    private int _kills;
    private int _eliteKills;
    private bool _new;

    public EnemyKillData() {
        _kills = 0;
        _eliteKills = 0;
        _new = true;
    }

    public int kills {
        get { return _kills; }
        set { _kills = value; }
    }

    public int eliteKills {
        get { return _eliteKills; }
        set { _eliteKills = value; }
    }

    public bool isNew {
        get { return _new; }
        set { _new = value; }
    }
}

/// <summary>
/// Per-item record; a new entry starts unidentified and flagged new.
/// </summary>
public class ItemIdentificationData {
    private bool _identified;
    private bool _new;

    public ItemIdentificationData() {
        _identified = false;
        _new = true;
    }

    public bool identified {
        get { return _identified; }
        set { _identified = value; }
    }

    public bool isNew {
        get { return _new; }
        set { _new = value; }
    }
}

/// <summary>
/// Plain holder for four strings, all set by the constructor.
/// </summary>
public class PropsSaveData {
    public string fileName;

    public string title;

    public string subTitle;

    public string detail;

    public PropsSaveData(string pFileName, string pTitle, string pSubTitle, string pDetail) {
        fileName = pFileName;
        title = pTitle;
        subTitle = pSubTitle;
        detail = pDetail;
    }
}
