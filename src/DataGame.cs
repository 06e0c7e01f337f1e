/*
 * Holds the state of one run: a world playlist with an index into it, integer flags for totals and
 * seeds, equipment slots, derived character stats and abilities, kill and potion tallies, and a
 * list of random unlocks. The constructor builds defaults and then overlays a SaveDataGame when
 * one is given, and serializeableData writes the same state back out. Health, magic and money live
 * in SolterexCloud values instead of fields. Picking up an item goes through addDropToInventory
 * into an EquipSlot and then _calculateStats, which resets every stat, re-clamps health and magic
 * against the new maxima and rebuilds the ability lookup from what is equipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One instance per run; after dispose nulls the collections, most members throw on use.
/// </summary>
public class DataGame
{
    /// <summary>
    /// Ordered worlds of the run; the WORLD_PLAYLIST_INDEX flag points at the current entry, and
    /// entries before it count as passed in getWorldDepth, getWorldPips and recalcGameDifficulty.
    /// </summary>
    private List<WORLD_DEF> _worldPlaylist;

    /// <summary>
    /// Restored from the save and exposed through playTime; nothing in this class advances it.
    /// </summary>
    private float _playTime;

    // Stats
    private float _difficulty;

    private float _attackDifficulty;

    /// <summary>
    /// Both time scales start at 1 in the constructor and change only through playerTimeScale and
    /// enemyTimeScale.
    /// </summary>
    private float _timeScalePlayer;
    private float _timeScaleEnemy;

    /// <summary>
    /// Sparse map: absent keys read as 0 through getFlag, and every entry present is written into
    /// the save as parallel key and value lists.
    /// </summary>
    private Dictionary<FLAG, int> _flags;

    /// <summary>
    /// One EquipSlot per CHARACTER_SLOT, all added in the constructor; the slot set never changes
    /// afterwards.
    /// </summary>
    private Dictionary<CHARACTER_SLOT, EquipSlot> _equipment;

    /// <summary>
    /// Distinct item ids picked up this run. addDropToInventory uses it so the per-slot equip
    /// totals count each id once, and clearInventory leaves it untouched.
    /// </summary>
    private List<ITEM> _equippedItems;

    /// <summary>
    /// Item ids seen this run, kept free of duplicates by setItemDropped.
    /// </summary>
    private List<ITEM> _droppedItems;

    /// <summary>
    /// Keyed by the CHARACTER_STAT each stat object reports from stat().
    /// </summary>
    private Dictionary<CHARACTER_STAT, CharacterStat> _stats;
    /// <summary>
    /// Grouped by the runtime type of each AbilityData, so hasAbility&lt;T&gt; is one dictionary
    /// lookup; rebuilt from equipment by _fillAbilityList.
    /// </summary>
    private Dictionary<Type, List<AbilityData>> _abilities;

    /// <summary>
    /// Totals of damage after desecration scaling, as positive numbers that never go below 0; the
    /// level total is zeroed by resetLevelDamage.
    /// </summary>
    private float _damageTaken;
    private float _levelDamageTaken;

    /// <summary>
    /// Candidates consumed one at a time by getRandomUnlock.
    /// </summary>
    private List<SAVE_PROGRESS> _randomUnlockList;

    /// <summary>
    /// Per-type kill counts; only positive counts are saved.
    /// </summary>
    private Dictionary<ENEMY_TYPE, int> _killCount;
    private Dictionary<ENEMY_TYPE, int> _killEliteCount;

    private POTION_TYPE _potionCurrent;
    private Dictionary<POTION_TYPE, int> _potionCount;
    private List<POTION_TYPE> _potionIdentified;


    /// <summary>
    /// Builds defaults first, then overlays pSave when it is not null, then seeds the game random
    /// stream from WORLD_GAME_SEED. A random default seed is drawn before the save is read, so a
    /// loaded WORLD_GAME_SEED flag replaces it before seeding.
    /// </summary>
    public DataGame(DataSlot pSlot, SaveDataGame pSave)
    {
        _killCount =        new Dictionary<ENEMY_TYPE, int>();
        _killEliteCount =   new Dictionary<ENEMY_TYPE, int>();
        _potionCount =      new Dictionary<POTION_TYPE, int>();
        _stats =            new Dictionary<CHARACTER_STAT, CharacterStat>();
        _equipment =        new Dictionary<CHARACTER_SLOT, EquipSlot>();
        _equippedItems =    new List<ITEM>();
        _flags =            new Dictionary<FLAG, int>();
        _abilities =        new Dictionary<Type, List<AbilityData>>();

        _droppedItems = new List<ITEM>();
        _worldPlaylist = new List<WORLD_DEF>();
        // A new run starts with VELVET_ROOM alone at index 0.
        _worldPlaylist.Add(WORLD_DEF.VELVET_ROOM);

        _potionIdentified = new List<POTION_TYPE>();

        _damageTaken = 0;



        // The bool passed to EquipSlot is true for the four equip slots and the cosmetic slot and
        // false for the three organ slots.
        _equipment.Add(CHARACTER_SLOT.EQUIP_RELIC,      new EquipSlot(true));
        _equipment.Add(CHARACTER_SLOT.EQUIP_WEAPON,     new EquipSlot(true));
        _equipment.Add(CHARACTER_SLOT.EQUIP_FOLLOWER,   new EquipSlot(true));
        _equipment.Add(CHARACTER_SLOT.EQUIP_GRIMOIRE,   new EquipSlot(true));

        _equipment.Add(CHARACTER_SLOT.BRAIN,            new EquipSlot(false));
        _equipment.Add(CHARACTER_SLOT.HEART,            new EquipSlot(false));
        _equipment.Add(CHARACTER_SLOT.STOMACH,          new EquipSlot(false));
        _equipment.Add(CHARACTER_SLOT.COSMETIC,         new EquipSlot(true));

        // Dictionary.Add throws on a duplicate key, so each of these stat objects must report a
        // distinct CHARACTER_STAT from stat().
        _addStat(new CharacterStatLuck(this));
        _addStat(new CharacterStatDamage(this));
        _addStat(new CharacterStatHealthMax(this));
        _addStat(new CharacterStatMagicMax(this));
        _addStat(new CharacterStatMoveSpeed(this));
        _addStat(new CharacterStatFireSpeed(this));
        _addStat(new CharacterStatMagicRegen(this));
        _addStat(new CharacterStatBlackLightChance(this));
        _addStat(new CharacterStatBlackLightDamage(this));
        _addStat(new ChracterStatBlackLightItemFind(this));
        _addStat(new CharacterStatDamagePercent(this));
        _addStat(new CharacterStatDamageTaken(this));
        _addStat(new CharacterStatBoostFire(this));
        _addStat(new CharacterStatBoostPlague(this));
        _addStat(new CharacterStatBoostEntropy(this));
        _addStat(new CharacterStatBoostIce(this));
        _addStat(new CharacterStatBoostLaser(this));
       



        // Default world flags, with the game seed drawn between 1 and 257890; a loaded save may
        // overwrite any of them below.
        setFlag(FLAG.WORLD_GAME_SEED,           SolterexCloud.instance.random.getRandomInt(1, 257890, string.Empty));
        setFlag(FLAG.WORLD_LEVEL_SEED,          -1);
        setFlag(FLAG.WORLD_DROP_SEED,           1);
        setFlag(FLAG.WORLD_PLAYLIST_INDEX,      0);
        setFlag(FLAG.WORLD_DEPTH,               0);
        setFlag(FLAG.WORLD_DESECRATION,         0);
        setFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN, 0);

      
        _playTime = 0.0f;
        // Stats are computed before health and magic are set because 99999 is then cut down to
        // HP_MAX by the clamp in modifyPlayerHealth and to MAGIC_MAX by the cap in
        // modifyPlayerMagic, so a new run starts full. E.g. with HP_MAX 6, health is stored as 6.
        _calculateStats(false);
        setPlayerHealth(99999.0f);
        setPlayerMagic(99999.0f);

        SolterexCloud.instance.setInt(CLOUD.INT_GAME_PLAYER_MONEY, 0);
        setFlag(FLAG.PLAYER_MONEY_TOTAL, 0);
        setFlag(FLAG.PLAYER_MONEY_MAX, 0);

        setFlag(FLAG.ENEMY_KILL_COUNT_TOTAL, 0);
        setFlag(FLAG.ENEMY_KILL_ELITE_COUNT_TOTAL, 0);
        setFlag(FLAG.ENEMY_KILL_BOSS_COUNT_TOTAL, 0);
        setFlag(FLAG.ENEMY_FEAR_COUNT, 0);
        
        _killCount.Clear();
        _killEliteCount.Clear();
        _potionCurrent = POTION_TYPE.NONE;
        setFlag(FLAG.POTION_COUNT_TOTAL, 0);

        setFlag(FLAG.ITEM_COUNT_TOTAL,      0);
        setFlag(FLAG.ORGAN_COUNT_TOTAL,      0);

        

        // Load path: every piece below replaces or extends the defaults just built.
        if (pSave != null)
        {
            Debug.Log("[DataGame](new) Loading from Save");

            // Drops the default VELVET_ROOM entry so the saved playlist replaces it; the saved
            // index comes back with the flags next.
            clearWorldPlaylist();

            for(int i = 0; i < pSave.worldPlaylist.Count; i++)
            {
                _worldPlaylist.Add(pSave.worldPlaylist[i]);
            }

            // flagKeys and flagValues are the parallel lists written by serializeableData; each
            // saved flag overwrites the default set above, including WORLD_GAME_SEED.
            for(int i = 0; i < pSave.flagKeys.Count; i++)
            {
                setFlag(pSave.flagKeys[i], pSave.flagValues[i]);
            }

            // With more than one saved entry, leading VELVET_ROOM entries are removed. E.g.
            // [VELVET_ROOM, A, B] becomes [A, B]; the restored WORLD_PLAYLIST_INDEX flag is left
            // as saved.
            if (_worldPlaylist.Count > 1)
            {
                while (_worldPlaylist[0] == WORLD_DEF.VELVET_ROOM)
                {
                    _worldPlaylist.RemoveAt(0);
                }
            }

            _playTime = pSave.playTime;

            for (int i = 0; i < pSave.droppedItems.Count; i++)
            {
                _droppedItems.Add(pSave.droppedItems[i]);
            }

            for (int i = 0; i < pSave.equippedItems.Count; i++)
            {
                _equippedItems.Add(pSave.equippedItems[i]);
            }

            for (int i = 0; i < pSave.playerEquipment.Count; i++)
            {
                // Saved equipment is re-added through the normal pickup path with analytics off,
                // so slots, unlocks and stats are rebuilt the same way as during play. The
                // histories go first, so it neither counts these items again nor lists them twice.
                addDropToInventory(ConstantsItems.instance.getItemDef(pSave.playerEquipment[i]), false, false);
            }

            // Written directly instead of through modifyPlayerMoney, so the saved balance adds
            // nothing to PLAYER_MONEY_TOTAL or PLAYER_MONEY_MAX.
            SolterexCloud.instance.setInt(CLOUD.INT_GAME_PLAYER_MONEY, pSave.playerMoney);

            // Uses Add, so a key appearing twice in the saved lists throws; the dictionaries are
            // empty at this point.
            for(int i = 0; i < pSave.killCountKeys.Count; i++)
            {
                _killCount.Add(pSave.killCountKeys[i], pSave.killCountValues[i]);
            }

            for (int i = 0; i < pSave.killEliteCountKeys.Count; i++)
            {
                _killEliteCount.Add(pSave.killEliteCountKeys[i], pSave.killEliteCountValues[i]);
            }

            _potionCurrent = pSave.potionCurrent;

            for(int i = 0; i < pSave.potionCountKeys.Count; i++)
            {
                _potionCount.Add(pSave.potionCountKeys[i], pSave.potionCountValues[i]);
            }

            for (int i = 0; i < pSave.potionIdentified.Count; i++)
            {
                _potionIdentified.Add(pSave.potionIdentified[i]);
            }

            // Recomputed with the restored equipment before health and magic are restored, so
            // those are clamped against the loaded maxima and not the bare defaults.
            _calculateStats(true);

            setPlayerHealth(pSave.playerHealth);
            setPlayerMagic(pSave.playerMagic);

            // Restored directly; the health and magic calls above pass a zero change and so leave
            // the damage totals as they were.
            _damageTaken = pSave.damageTaken;
        }

        
        _randomUnlockList = new List<SAVE_PROGRESS>();
       

        // Built from slot data for both new and loaded runs, so the random unlock list is never
        // part of SaveDataGame.
        ConstantsGameplay.instance.buildRandomUnlockList(pSlot, _randomUnlockList);
        

        // Seeds the "gamegen" stream with the flag value, which is the fresh random seed for a new
        // run or the saved one after a load.
        SolterexCloud.instance.random.setSeed("gamegen", getFlag(FLAG.WORLD_GAME_SEED));
        Debug.Log("Game Gen Seed: " + getFlag(FLAG.WORLD_GAME_SEED));

        ConstantsPotions.instance.newGamePickPotionImagesAndBackingList();
        ConstantsItems.instance.resetAbilities();

        // Final recalculation with notification, after abilities have been reset and the seed set.
        _calculateStats(true);

        // Reset to 1 even after a load; recalcGameDifficulty rebuilds it from the playlist.
        _difficulty = 1.0f;

        _timeScaleEnemy = 1.0f;
        _timeScalePlayer = 1.0f;
    }

    /// <summary>
    /// Disposes every stat and slot and nulls every collection. A second call throws when it
    /// reaches _stats.Values, so it must run once, as the last call on the instance.
    /// </summary>
    public void dispose()
    {
        _worldPlaylist = null;
        
        foreach(CharacterStat stat in _stats.Values)
        {
            stat.dispose();
        }
        _stats = null;

        foreach (EquipSlot slot in _equipment.Values)
        {
            slot.dispose();
        }
        _equipment = null;
        _equippedItems = null;

        _abilities = null;


        _droppedItems = null;
        _killCount = null;
        _killEliteCount = null;

        _potionCount = null;
        _potionIdentified = null;

        _flags = null;

        _randomUnlockList = null;
    }

    /// <summary>
    /// Produces what the constructor reads back: flags and counts become parallel key and value
    /// lists, equipment is flattened to item ids, and zero or negative counts are left out because
    /// the getters read missing keys as 0 anyway.
    /// </summary>
    public SaveDataGame serializeableData()
    {
        SaveDataGame data = new SaveDataGame();

        foreach(FLAG flag in _flags.Keys)
        {
            data.flagKeys.Add(flag);
            data.flagValues.Add(_flags[flag]);
        }

        for(int i = 0; i < _worldPlaylist.Count; i++)
        {
            data.worldPlaylist.Add(_worldPlaylist[i]);
        }

        

        data.playTime = _playTime;

        // Health, magic and money live in SolterexCloud values, not in fields of this object, so
        // they are read from there when saving.
        data.playerHealth = SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP);
        data.playerMagic = SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC);
        data.damageTaken = _damageTaken;
        
        // Slot order is not stored; on load each id goes back to the slot its ItemDef names.
        // ITEM.NONE entries are skipped.
        foreach (EquipSlot slot in _equipment.Values)
        {
            foreach (ITEM drop in slot.list)
            {
                if (drop == ITEM.NONE)
                {
                    continue;
                }
                data.playerEquipment.Add(drop);
            }
        }

        for (int i = 0; i < _droppedItems.Count; i++)
        {
            data.droppedItems.Add(_droppedItems[i]);
        }
        for (int i = 0; i < _equippedItems.Count; i++)
        {
            data.equippedItems.Add(_equippedItems[i]);
        }
        data.playerMoney = SolterexCloud.instance.getInt(CLOUD.INT_GAME_PLAYER_MONEY);

        foreach (ENEMY_TYPE key in _killCount.Keys)
        {
            int value = _killCount[key];
            if (value <= 0)
            {
                continue;
            }
            data.killCountKeys.Add(key);
            data.killCountValues.Add(value);
        }
        
        foreach (ENEMY_TYPE key in _killEliteCount.Keys)
        {
            int value = _killEliteCount[key];
            if (value <= 0)
            {
                continue;
            }
            data.killEliteCountKeys.Add(key);
            data.killEliteCountValues.Add(value);
        }

        data.potionCurrent = _potionCurrent;
        
        foreach (POTION_TYPE key in _potionCount.Keys)
        {
            int value = _potionCount[key];
            if (value <= 0)
            {
                continue;
            }
            data.potionCountKeys.Add(key);
            data.potionCountValues.Add(value);
        }
        
        for (int i = 0; i < _potionIdentified.Count; i++)
        {
            data.potionIdentified.Add(_potionIdentified[i]);
        }

        return data;
    }

    private void _addStat(CharacterStat pStat)
    {
        _stats.Add(pStat.stat(), pStat);
    }

    /// <summary>
    /// Plain field read; it only changes in the constructor and in recalcGameDifficulty.
    /// </summary>
    public float difficulty
    {
        get { return _difficulty; }
    }

    /// <summary>
    /// Stored as a flag, so it travels with the save.
    /// </summary>
    public int levelSeed
    {
        get { return getFlag(FLAG.WORLD_LEVEL_SEED); }
    }

    /// <summary>
    /// Exposes the live dictionary; changes made through it skip the stat recalculation that
    /// addDropToInventory and clearInventory perform.
    /// </summary>
    public Dictionary<CHARACTER_SLOT, EquipSlot> equipment { get { return _equipment; } }

    public float playerTimeScale { get { return _timeScalePlayer; } set { _timeScalePlayer = value; } }
    public float enemyTimeScale { get { return _timeScaleEnemy; } set { _timeScaleEnemy = value; } }

    public float playTime { get { return _playTime; } set { _playTime = value; } }

    public List<WORLD_DEF> worldPlaylist { get { return _worldPlaylist; } }
    public int worldPlaylistIndex { get { return getFlag(FLAG.WORLD_PLAYLIST_INDEX); } }

    public int moneyMax { get { return getFlag(FLAG.PLAYER_MONEY_MAX); } set { setFlag(FLAG.PLAYER_MONEY_MAX, value);  } }

    public float playerHealth { get { return SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP); } }
    public float playerMagic { get { return SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC); } }
    public int playerMoney { get { return SolterexCloud.instance.getInt(CLOUD.INT_GAME_PLAYER_MONEY); } }
    public int moneyTotal { get { return getFlag(FLAG.PLAYER_MONEY_TOTAL); } set { setFlag(FLAG.PLAYER_MONEY_TOTAL, value); } }

    public int depth { get { return getFlag(FLAG.WORLD_DEPTH);  } set { setFlag(FLAG.WORLD_DEPTH, value); } }
    /// <summary>
    /// Besides the flag, the setter refreshes the level display; the value also scales incoming
    /// damage in modifyPlayerHealth.
    /// </summary>
    public int desecration { get { return getFlag(FLAG.WORLD_DESECRATION); } set { setFlag(FLAG.WORLD_DESECRATION, value); ConstantsEvent.instance.recalcLevelDisplay(); } }

    public int killCountTotal { get { return getFlag(FLAG.ENEMY_KILL_COUNT_TOTAL); } }
    public int killEliteCountTotal { get { return getFlag(FLAG.ENEMY_KILL_ELITE_COUNT_TOTAL); } }
    public int killBossCountTotal { get { return getFlag(FLAG.ENEMY_KILL_BOSS_COUNT_TOTAL);  } }

    public int fearCount { get { return getFlag(FLAG.ENEMY_FEAR_COUNT);  } }

    public POTION_TYPE potionCurrent { get { return _potionCurrent; } set { _potionCurrent = value; } }

    /// <summary>
    /// Returns NONE instead of throwing when the index flag is outside the playlist. E.g. it is -1
    /// after buildWorldPlaylist clears, or equals Count after getNextWorldType moves past the last
    /// entry.
    /// </summary>
    public WORLD_DEF currentWorld
    {
        get
        {
            int index = (int)getFlag(FLAG.WORLD_PLAYLIST_INDEX);
            if (_worldPlaylist.Count <= index || index < 0)
            {
                return WORLD_DEF.NONE;
            }
            return _worldPlaylist[index];
        }
    }
    /// <summary>
    /// One before the current index; at index 0 that is -1, so it returns NONE.
    /// </summary>
    public WORLD_DEF lastWorld
    {
        get
        {
            int index = ((int)getFlag(FLAG.WORLD_PLAYLIST_INDEX)-1);
            if (_worldPlaylist.Count <= index || index < 0)
            {
                return WORLD_DEF.NONE;
            }
            return _worldPlaylist[index];
        }
    }

    public int potionCountTotal { get { return getFlag(FLAG.POTION_COUNT_TOTAL); } set { setFlag(FLAG.POTION_COUNT_TOTAL, value); } }

    public Dictionary<ENEMY_TYPE, int> enemyKillCount { get { return _killCount; } }

    public Dictionary<POTION_TYPE, int> potionCount { get { return _potionCount;  } }
    public List<ITEM> droppedItems { get { return _droppedItems; } }
    public float damageTaken { get { return _damageTaken; } }
    public float levelDamageTaken { get { return _levelDamageTaken; } }
    /// <summary>
    /// The player type follows from the first item in the cosmetic slot, or from ITEM.NONE when
    /// that slot is empty.
    /// </summary>
    public PLAYER_TYPE currentPlayer { get { return ConstantsGameplay.instance.getPlayerTypeForItem(getFirstDropForSlot(CHARACTER_SLOT.COSMETIC)); } }
    /// <summary>
    /// Absent flags read as 0 without being added to the map.
    /// </summary>
    public int getFlag(FLAG pFlag)
    {
        

        if (!_flags.ContainsKey(pFlag))
        {
            return 0;
        }
        return _flags[pFlag];
    }

    /// <summary>
    /// pAmt defaults to 1, so setFlag(F) marks a flag as set. The return value is the stored
    /// amount.
    /// </summary>
    public int setFlag(FLAG pFlag, int pAmt = 1)
    {
        if (!_flags.ContainsKey(pFlag))
        {
            _flags.Add(pFlag, pAmt);
            return pAmt;
        }
        _flags[pFlag] = pAmt;
        
        return pAmt;
    }

    /// <summary>
    /// Reads then writes, treating an absent flag as 0. E.g. an absent F and modifyFlag(F, 3)
    /// stores and returns 3; a later modifyFlag(F) returns 4.
    /// </summary>
    public int modifyFlag(FLAG pFlag, int pAmt = 1)
    {
         return setFlag(pFlag, getFlag(pFlag)+pAmt);
    }

   

    /// <summary>
    /// Starts at 1, adds the difficulty of every world before the current index, then adds only the
    /// extraDifficulty of the current world. E.g. index 2, earlier worlds of difficulty 0.5 and 1,
    /// and a current extraDifficulty of 0.25 give 2.75. The index must point inside the playlist.
    /// </summary>
    public void recalcGameDifficulty()
    {
        _difficulty = 1.0f;
        
         
        WorldDefinition def;
        

        for (int i = 0; i < worldPlaylistIndex; i++)
        {
            def = ConstantsLevel.instance.getWorldDef(_worldPlaylist[i]);

            _difficulty += def.difficulty;
        }
        def = ConstantsLevel.instance.getWorldDef(_worldPlaylist[worldPlaylistIndex]);
        _difficulty += def.extraDifficulty;
    }

   

    /// <summary>
    /// Sums the value of pStat over every entry in every slot list, so an item listed twice in a
    /// slot counts twice; items without that stat add nothing.
    /// </summary>
    public float getEquipmentStatFor(CHARACTER_STAT pStat)
    {
        float amt = 0.0f;
        
        ItemDef def;
        foreach (CHARACTER_SLOT slot in _equipment.Keys)
        {
            foreach (ITEM item in _equipment[slot].list)
            {
                def = ConstantsItems.instance.getItemDef(item);
                foreach (CHARACTER_STAT stat in def.stats.Keys)
                {
                    if(stat == pStat)
                    {
                        amt += def.stats[stat].value;
                    }
                }
            }
        }

        def = null;
        
        return amt;
    }

    /// <summary>
    /// Empties the slots but not _equippedItems or _droppedItems, so the run history and equip
    /// totals survive. The recalculation then clamps health and magic to the new maxima and sends
    /// the stats event.
    /// </summary>
    public void clearInventory()
    {
        foreach (EquipSlot slot in _equipment.Values)
        {
            slot.clear();
        }
        _calculateStats();
    }

    /// <summary>
    /// Passes pSubtleChange true, so only each stat's initRecalc runs. Health, magic and abilities
    /// are left alone, and no event is sent whatever pNotifyPlayer is.
    /// </summary>
    public void requestStatRecalc(bool pNotifyPlayer = true)
    {
        _calculateStats(pNotifyPlayer, true);
    }

    /// <summary>
    /// A stat not registered in the constructor throws KeyNotFoundException here and in
    /// getStatData.
    /// </summary>
    public float getStatValue(CHARACTER_STAT pStat)
    {
        return _stats[pStat].effectiveValue;
    }
    public CharacterStat getStatData(CHARACTER_STAT pStat)
    {
        return _stats[pStat];
    }

    public bool hasItemDroppedThisGame(ITEM pItem)
    {
        return _droppedItems.Contains(pItem);
    }

    public bool hasEquippedItem(ITEM pItem)
    {
        return _equippedItems.Contains(pItem);
    }

    /// <summary>
    /// Keeps _droppedItems free of duplicates; the constructor relies on this when
    /// addDropToInventory replays saved equipment.
    /// </summary>
    public void setItemDropped(ITEM pItem)
    {
        if (_droppedItems.Contains(pItem))
        {
            return;
        }
        _droppedItems.Add(pItem);
    }

    /// <summary>
    /// With the ability, the modifier rises linearly as health falls. E.g. health 3 of HP_MAX 6
    /// gives 1 + (1 - 0.5) = 1.5, full health gives 1 and health 0 gives 2; without it the result
    /// is always 1.
    /// </summary>
    public float getLowHealthPowerMod()
    {
        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveLowHealthPowerUp>())
        {
            float max = getStatValue(CHARACTER_STAT.HP_MAX);
            return 1.0f + ((1.0f - ((playerHealth / max))) * 1.0f);
        }
        return 1.0f;
    }

    #region Abilities

    /// <summary>
    /// Matches the exact runtime type used as the key in _addAbility, so an ability of a subclass
    /// of T is not found under typeof(T).
    /// </summary>
    public bool hasAbility<T>() where T : AbilityData
    {
        if(_abilities.ContainsKey(typeof(T)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null, not an empty list, when no ability of that type is equipped. The list returned
    /// is the live one and is replaced on the next full stat recalculation.
    /// </summary>
    public List<AbilityData> getAbilitiesOfType<T>() where T : AbilityData
    {
        if (!_abilities.ContainsKey(typeof(T)))
        {
            return null;
        }
        return _abilities[typeof(T)];
    }

    public void resetAbilityCooldowns()
    {
        foreach(List<AbilityData> list in _abilities.Values)
        {
            for(int i = 0; i < list.Count; i++)
            {
                list[i].resetCooldown();
            }
        }
    }

    #endregion

    #region Stat & Inventory Management

    /// <summary>
    /// Each stat runs initRecalc first so the health and magic clamps below see the new HP_MAX and
    /// MAGIC_MAX. A subtle change stops there; otherwise the ability map is rebuilt and the stats
    /// event is sent when pNotifyPlayer is set.
    /// </summary>
    private void _calculateStats(bool pNotifyPlayer = true, bool pSubtleChange = false)
    {
        
        foreach (CharacterStat stat in _stats.Values)
        {
            stat.initRecalc();
        }

        if (pSubtleChange)
        {
            return;
        }

        // A zero change only re-clamps: nothing is added, no overlay is queued and the damage
        // totals stay as they are.
        modifyPlayerHealth(0, true);
        modifyPlayerMagic(0);

        _fillAbilityList();

        if (pNotifyPlayer)
        {
            SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.PLAYER_CHANGE_STATS));
        }     
    }

    /// <summary>
    /// Cleared first so that abilities from removed items disappear; then every ability of every
    /// item in every slot is added again.
    /// </summary>
    private void _fillAbilityList()
    {
        _abilities.Clear();
        ItemDef def;
        foreach (CHARACTER_SLOT slot in _equipment.Keys)
        {
            foreach (ITEM item in _equipment[slot].list)
            {
                def = ConstantsItems.instance.getItemDef(item);
                foreach(AbilityContent data in def.abil.Values)
                {
                    _addAbility(data.data);
                }
            }
        }
    }

    /// <summary>
    /// Lists are created on first use per runtime type, so a type present in the map always has at
    /// least one entry.
    /// </summary>
    private void _addAbility(AbilityData pAbility)
    {
        Type t = pAbility.GetType();
        if (!_abilities.ContainsKey(t))
        {
            _abilities.Add(t, new List<AbilityData>());
        }
        _abilities[t].Add(pAbility);
    }

    /// <summary>
    /// Rows are added in display order; addValue gets true only for the five BOOST stats.
    /// </summary>
    public CharacterSheet getCharacterSheet()
    {
        CharacterSheet returnValue = new CharacterSheet();
        returnValue.addValue(CHARACTER_STAT.HP_MAX, false);
        returnValue.addValue(CHARACTER_STAT.MAGIC_MAX, false);
        returnValue.addValue(CHARACTER_STAT.MAGIC_REGEN, false);
        returnValue.addValueCustom(string.Empty, string.Empty);
        returnValue.addValue(CHARACTER_STAT.DAMAGE, false);
        returnValue.addValue(CHARACTER_STAT.FIRE_SPEED, false);
        returnValue.addValue(CHARACTER_STAT.BOOST_ICE, true);
        returnValue.addValue(CHARACTER_STAT.BOOST_FIRE, true);
        returnValue.addValue(CHARACTER_STAT.BOOST_PLAGUE, true);
        returnValue.addValue(CHARACTER_STAT.BOOST_ENTROPY, true);
        returnValue.addValue(CHARACTER_STAT.BOOST_LASER, true);
        returnValue.addValueCustom(string.Empty, string.Empty);
        returnValue.addValue(CHARACTER_STAT.LUCK, false);
        returnValue.addValue(CHARACTER_STAT.MOVE_SPEED, false);
        return returnValue;


    }

    /// <summary>
    /// Stores the raw value and then applies a zero change so it ends up clamped to 0..HP_MAX;
    /// returns the clamped value.
    /// </summary>
    public float setPlayerHealth(float pAmt)
    {
        
        SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_HP, pAmt);
        return modifyPlayerHealth(0);
    }

    public void resetLevelDamage()
    {
        _levelDamageTaken = 0;
    }
    

    /// <summary>
    /// Positive amounts queue a heal overlay. Negative amounts queue a hurt overlay while health is
    /// above 0, are scaled by desecration (1.5 times at 1, twice above 1), rounded with Ceil and
    /// added to both damage totals. E.g. -3 at desecration 1 becomes -4.5, then -4, so both totals
    /// rise by 4.
    /// </summary>
    public float modifyPlayerHealth(float pAmt, bool pAllowDeath = true)
    {
        
        

        if (pAmt > 0) {
            // The two heal branches differ only in the first OverlayParams value, chosen by
            // whether the heal is above 2.
            if(pAmt > 2)
            {
                OverlayManager.instance.addParams(new OverlayParams(6.5f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.5f), "world_zone", true);
            }
            else
            {
                OverlayManager.instance.addParams(new OverlayParams(3.5f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.5f), "world_zone", true);
            }
            
        }
        else if(pAmt < 0)
        {
            if (SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) > 0)
            {
                OverlayManager.instance.addParams(new OverlayParams(-8.0f, -999, 5.0f, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, TINT_TYPE.IGNORE, TINT_TYPE.IGNORE, -999, -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, 0.1f), "world_zone", true);
            }
            if (desecration == 1)
            {
                pAmt *= 1.5f;
            }else if (desecration > 1)
            {
                pAmt *= 2.0f;
            }
            // Ceil moves a negative number toward zero, so scaled damage loses its fraction: -1.5
            // becomes -1.
            pAmt = Mathf.Ceil(pAmt);

            // pAmt is negative here, so multiplying by -1 adds its size; Max keeps each total at 0
            // or above.
            _damageTaken = Mathf.Max(0, _damageTaken + (pAmt * -1));
            _levelDamageTaken = Mathf.Max(0, _levelDamageTaken + (pAmt * -1));
        }

       

        // With pAllowDeath false, any result below 1 is stored as exactly 1 and 1 is returned.
        // E.g. health 2 and pAmt -4 stores 1 instead of 0.
        if (!pAllowDeath && (SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) + pAmt) < 1)
        {
            SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_HP, 1);
            return 1;
        }
        else
        {
            
            // Otherwise the sum is clamped to 0..HP_MAX and the value setFloat returns is passed
            // back.
            return SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_HP, Mathf.Clamp(SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) + pAmt, 0, getStatValue(CHARACTER_STAT.HP_MAX)));
        }
    }

    /// <summary>
    /// Compared against the current HP_MAX; health is clamped on every change, so this is true only
    /// when it sits at the maximum.
    /// </summary>
    public bool playerHealthIsMax()
    {
        return (SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_HP) >= getStatValue(CHARACTER_STAT.HP_MAX));
    }

    public bool playerMagicIsMax()
    {
        return (SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC) >= getStatValue(CHARACTER_STAT.MAGIC_MAX));
    }

    /// <summary>
    /// Stores the raw value, then applies a zero change so anything above MAGIC_MAX is cut down to
    /// it.
    /// </summary>
    public float setPlayerMagic(float pAmt)
    {
        SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC, pAmt);
        return modifyPlayerMagic(0);
    }

    /// <summary>
    /// Magic gained grows with the logarithm of the damage dealt; non-positive damage gives
    /// nothing.
    /// </summary>
    public void increasePlayerMagicFromDamage(float tMult = 1f, float pDamage = 1f)
    {
        if (pDamage <= 0)
        {
            return;
        }

        // For damage of at least 1, adds 0.6 times the natural log of the damage; for smaller
        // damage, scales the base down in proportion. E.g. damage 10 gives 0.248 + 2.303 * 0.6,
        // about 1.63; damage 1 gives 0.248 and damage 0.5 gives 0.124.
        float magic_return = 0.248f;

        if (pDamage >= 1.0f)
        {
            magic_return += (Mathf.Log(pDamage)/10f)*6;
        }
        else
        {
            magic_return *= pDamage;
        }

        

        // Doubled with the MAGIC_REGEN_FAST sacred type, then multiplied by tMult and the
        // MAGIC_REGEN stat before being added.
        bool fastMana = ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.MAGIC_REGEN_FAST);
        if (fastMana)
        {
            magic_return *= 2.0f;
        }
        magic_return *= tMult;
        magic_return *= getStatValue(CHARACTER_STAT.MAGIC_REGEN);
        modifyPlayerMagic(magic_return);
    }

    /// <summary>
    /// Adds pAmt, then caps the stored value at MAGIC_MAX. The full-mana sound plays only when
    /// magic was below the maximum before the call and reaches it now. E.g. max 10, magic 9 and +2
    /// store 10 and play the sound; another +2 stores 10 silently.
    /// </summary>
    public float modifyPlayerMagic(float pAmt)
    {
        float max = getStatValue(CHARACTER_STAT.MAGIC_MAX);
        bool play = SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC) < max;
        float returnValue = SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC, (pAmt+SolterexCloud.instance.getFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC)));
        if(returnValue >= max)
        {
            returnValue = SolterexCloud.instance.setFloat(CLOUD.FLOAT_GAME_PLAYER_MAGIC, max);
            if (play)
            {
                SolterexCloud.instance.sound.playClip(SOUND.ds_sfx_mana_full_2, 0.6f, true, false, false, 1f);
            }
        }        
        return returnValue;
    }

    public bool canAffordPlayerMagic(float pAmt)
    {
        float amount = playerMagic;
        return (amount >= pAmt);
    }

    /// <summary>
    /// ITEM.NONE when the slot is empty; pSlot must be one of the eight slots added in the
    /// constructor.
    /// </summary>
    public ITEM getFirstDropForSlot(CHARACTER_SLOT pSlot)
    {
        if (_equipment[pSlot].list.Count > 0)
        {
            return _equipment[pSlot].list[0];
        }
        return ITEM.NONE;
    }

    /// <summary>
    /// Order: first-pickup bookkeeping, character-specific achievement checks, analytics, then the
    /// item enters its slot, is marked dropped, equip unlocks are tested, and stats are
    /// recalculated with notification before achievements and the level display are refreshed.
    /// pSpawnExtra is passed on to the slot.
    /// </summary>
    public void addDropToInventory(ItemDef pDrop, bool pSpawnExtra = true, bool pLogAnalytics = true)
    {
        // Equip totals rise only on the first pickup of an id this run. E.g. picking up the same
        // heart twice raises HEART_EQUIP_TOTAL once.
        if (!_equippedItems.Contains(pDrop.id()))
        {
            switch (pDrop.slot())
            {
                case CHARACTER_SLOT.BRAIN:
                    modifyFlag(FLAG.BRAIN_EQUIP_TOTAL);
                    break;
                case CHARACTER_SLOT.HEART:
                    modifyFlag(FLAG.HEART_EQUIP_TOTAL);
                    break;
                case CHARACTER_SLOT.STOMACH:
                    modifyFlag(FLAG.GUT_EQUIP_TOTAL);
                    break;
                case CHARACTER_SLOT.EQUIP_GRIMOIRE:
                    modifyFlag(FLAG.BOOK_EQUIP_TOTAL);

                    // The test is >= 5, so with COSMETIC_WOMAN as the first cosmetic every new
                    // grimoire from the fifth on raises SEEKER_BOOKS again.
                    if(getFlag(FLAG.BOOK_EQUIP_TOTAL) >= 5)
                    {
                        //books achievment
                        if (getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_WOMAN)
                        {
                            modifyFlag(FLAG.SEEKER_BOOKS);
                            AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_SEEKER_SPECIAL });
                        }
                    }
                    break;
            }
            _equippedItems.Add(pDrop.id());
        }

        // The cosmetic slot is read before the new item is added below, so a demon or horror
        // cosmetic picked up while the priest is still worn sets the flag.
        if (getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_PRIEST)
        {
            
            if (pDrop.id() == ITEM.COSMETIC_BLUE_DEMON_ASPECT_STONE || pDrop.id() == ITEM.COSMETIC_RED_DEMON_ASPECT_STONE || pDrop.id() == ITEM.COSMETIC_HORROR)
            {
            
                setFlag(FLAG.PRIEST_TRANSFORM_DEMON, 1);
                AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_PRIEST_SPECIAL });
            }
        }
        if(pDrop.id() == ITEM.COSMETIC_SUCCUBUS)
        {
            setFlag(FLAG.SUCCUBUS_SWITCH_BACK, 1);
            AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_SUCCUBUS_SPECIAL });
        }

        // Organ slots log GetOrgan and every other slot logs GetItem; the constructor's replay
        // passes false to skip both.
        switch (pDrop.slot())
        {
            case CHARACTER_SLOT.BRAIN:
            case CHARACTER_SLOT.HEART:
            case CHARACTER_SLOT.STOMACH:
                
                if (pLogAnalytics)
                {
                    Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.GetOrgan, pDrop.id().ToString());
                }
                break;
            default:
                if (pLogAnalytics)
                {
                    Analytics.instance.logEvent(ANALYTICS_CATEGORY.GAMEPLAY, ANALYTICS_ACTION.GetItem, pDrop.id().ToString());
                }
                break;
        }
        


        _equipment[pDrop.slot()].addItem(pDrop.id(),pSpawnExtra);

        setItemDropped(pDrop.id());

        // Runs after the slot and _equippedItems are updated, so the twin-heart test already sees
        // the new heart.
        _testEquipUnlocks();

        _calculateStats();

        AchievementManager.instance.testAchievements();

        ConstantsEvent.instance.recalcLevelDisplay();
    }

    /// <summary>
    /// Writes one log message listing each slot and the items under it.
    /// </summary>
    public void traceInventory()
    {
        string value = "[Player Inventory]\n";

        foreach (CHARACTER_SLOT slot in _equipment.Keys)
        {
            value += "\t"+slot.ToString()+"\n";
            foreach(ITEM item in _equipment[slot].list)
            {
                value += "\t\t" + item.ToString() + "\n";
            }
        }
        Debug.Log(value);
    }

    /// <summary>
    /// Only gains add to PLAYER_MONEY_TOTAL; PLAYER_MONEY_MAX keeps the highest balance seen. E.g.
    /// balance 5 and +10 add 10 to the total and give a balance of 15 with a max of at least 15; a
    /// following -3 returns 12 and leaves total and max alone.
    /// </summary>
    public int modifyPlayerMoney(int pAmt)
    {
        if(pAmt > 0)
        {
            modifyFlag(FLAG.PLAYER_MONEY_TOTAL, pAmt);
        }
        int returnValue = SolterexCloud.instance.modifyInt(CLOUD.INT_GAME_PLAYER_MONEY, pAmt);
        setFlag(FLAG.PLAYER_MONEY_MAX, Mathf.Max(returnValue, getFlag(FLAG.PLAYER_MONEY_MAX)));
        _testMoneyGainedUnlocks();
        return returnValue;
    }

    public bool canAffordPlayerMoney(int pAmt)
    {

        return (SolterexCloud.instance.getInt(CLOUD.INT_GAME_PLAYER_MONEY) >= pAmt);
    }

    public void incrementEnemyFearCount()
    {
        modifyFlag(FLAG.ENEMY_FEAR_COUNT);
    }

    /// <summary>
    /// Every kill raises the overall total and the per-type count. Elites also raise the elite
    /// totals and, when TIME_RUN_OUT is above 0, set ELITE_KILL_TIME_RUN_OUT to 1 and test that
    /// achievement. Bosses raise only the boss total, with no per-type map.
    /// </summary>
    public void incrementEnemyKillCount(ENEMY_TYPE pType, bool pIsElite, bool pIsBoss)
    {
        modifyFlag(FLAG.ENEMY_KILL_COUNT_TOTAL);
        if (!_killCount.ContainsKey(pType))
        {
            _killCount.Add(pType, 0);
        }
        _killCount[pType]++;
        

        if (pIsElite)
        {
            if (getFlag(FLAG.TIME_RUN_OUT) > 0) {
                setFlag(FLAG.ELITE_KILL_TIME_RUN_OUT);
                AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.KILL_ELITE_WITH_TIMEOUT });
            }

            modifyFlag(FLAG.ENEMY_KILL_ELITE_COUNT_TOTAL);
            if (!_killEliteCount.ContainsKey(pType))
            {
                _killEliteCount.Add(pType, 0);
            }
            _killEliteCount[pType]++;
        }
        if (pIsBoss)
        {
            modifyFlag(FLAG.ENEMY_KILL_BOSS_COUNT_TOTAL);
        }
        
        _testEnemyKillUnlocks();
    }

    public int getEnemyKillCount(ENEMY_TYPE pType)
    {
        if (!_killCount.ContainsKey(pType))
        {
            return 0;
        }
        return _killCount[pType];
    }

    public int getEnemyEliteKillCount(ENEMY_TYPE pType)
    {
        if (!_killEliteCount.ContainsKey(pType))
        {
            return 0;
        }
        return _killEliteCount[pType];
    }

    /// <summary>
    /// Each drink raises the overall and per-type potion counts, then tests the scientist
    /// achievement.
    /// </summary>
    public void incrementPotionDrank(POTION_TYPE pType)
    {
        modifyFlag(FLAG.POTION_COUNT_TOTAL);
        if (!_potionCount.ContainsKey(pType))
        {
            _potionCount.Add(pType, 0);
        }
        _potionCount[pType]++;
        
        AchievementManager.instance.testAchievementList(new ACHIEVEMENT[] { ACHIEVEMENT.PLAYER_SCIENTIST_SPECIAL });
        _testPotionDrankUnlocks();
    }

    public int getPotionCount(POTION_TYPE pType)
    {
        if (!_potionCount.ContainsKey(pType))
        {
            return 0;
        }
        return _potionCount[pType];
    }

    public bool isPotionIdentified(POTION_TYPE pType)
    {
        return _potionIdentified.Contains(pType);
    }

    /// <summary>
    /// Keeps the identified list free of duplicates.
    /// </summary>
    public void setPotionIdentified(POTION_TYPE pType)
    {
        if (isPotionIdentified(pType))
        {
            return;
        }
        _potionIdentified.Add(pType);
    }

    /// <summary>
    /// Returns the new total; item and organ counts are separate flags.
    /// </summary>
    public int incrementItemCount()
    {
        int count = modifyFlag(FLAG.ITEM_COUNT_TOTAL);
        _testItemCountUnlocks();
        return count;
    }

    public int incrementOrganCount()
    {
        int count = modifyFlag(FLAG.ORGAN_COUNT_TOTAL);
        _testItemCountUnlocks();
        return count;
    }
    #endregion

    #region Level Creation

    /// <summary>
    /// Also resets the index flag to 0, so the flag never points into the old list.
    /// </summary>
    public void clearWorldPlaylist()
    {
        _worldPlaylist.Clear();
        setFlag(FLAG.WORLD_PLAYLIST_INDEX, 0);
    }

    /// <summary>
    /// Counts entries of pDef over the whole playlist, ahead of the index as well as behind it.
    /// </summary>
    public int getNumWorldsOfType(WORLD_DEF pDef)
    {
        int count = 0;
        for(int i = 0; i < _worldPlaylist.Count; i++)
        {
            if (_worldPlaylist[i] == pDef)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Without pEnd, each copy is inserted right after the current index. E.g. [A, B] at index 0
    /// with C appended twice gives [A, C, C, B]. With pEnd the copies go after the last entry.
    /// </summary>
    public void appendWorldPlaylist(WORLD_DEF pDef, int pNum, bool pEnd = false)
    {

        for (int i = 1; i <= pNum; i++)
        {
            if (!pEnd)
            {
                _worldPlaylist.Insert(getFlag(FLAG.WORLD_PLAYLIST_INDEX) + 1, pDef);
            }
            else
            {
                _worldPlaylist.Add(pDef);
            }
        }
    }

    /// <summary>
    /// Leaves WORLD_PLAYLIST_INDEX unchanged.
    /// </summary>
    public void replaceWorldPlaylist(WORLD_DEF pDef, int pNum)
    {
        _worldPlaylist.Clear();
        for (int i = 1; i <= pNum; i++)
        {
            _worldPlaylist.Add(pDef);
        }
    }

    /// <summary>
    /// With pIncrement the index flag advances first and stays advanced even past the end; END_GAME
    /// comes back once the index reaches Count. After buildWorldPlaylist sets the index to -1, the
    /// first incrementing call returns entry 0.
    /// </summary>
    public WORLD_DEF getNextWorldType(bool pIncrement)
    {
        int index = getFlag(FLAG.WORLD_PLAYLIST_INDEX);
        if (pIncrement)
        {
            index = modifyFlag(FLAG.WORLD_PLAYLIST_INDEX, 1);
        }
        
        if (index >= _worldPlaylist.Count)
        {
            return WORLD_DEF.END_GAME;
        }
        return _worldPlaylist[index];
    }

    /// <summary>
    /// Counts entries equal to pWorld strictly before the current index; the current entry is not
    /// included.
    /// </summary>
    public int getWorldDepth(WORLD_DEF pWorld)
    {
        int count = 0;
        for (int i = 0; i < getFlag(FLAG.WORLD_PLAYLIST_INDEX) ; i++)
        {
            if (_worldPlaylist[i] == pWorld)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Unlike getWorldDepth, the current index is included.
    /// </summary>
    public bool hasBeenToWorld(WORLD_DEF pWorld)
    {
        for (int i = 0; i <= getFlag(FLAG.WORLD_PLAYLIST_INDEX); i++)
        {
            if (_worldPlaylist[i] == pWorld)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Earlier entries whose base world is pWorld give the *_current sprites, and the entry at the
    /// current index gives a *_cleared sprite; boss worlds use the boss variants.
    /// </summary>
    public List<SPRITE> getWorldPips(WORLD_DEF pWorld)
    {

        List<SPRITE> returnValue = new List<SPRITE>();
        WorldDefinition def;

        for (int i = 0; i < getFlag(FLAG.WORLD_PLAYLIST_INDEX); i++)
        {
            def = ConstantsLevel.instance.getWorldDef(_worldPlaylist[i]);
            if (def.baseWorld() == pWorld)
            {
                if (def.isBossWorld())
                {
                    returnValue.Add(SPRITE.ui_levelselect_level_boss_current);
                }
                else
                {
                    returnValue.Add(SPRITE.ui_levelselect_level_pip_current);
                }
            }
        }

        def = ConstantsLevel.instance.getWorldDef(_worldPlaylist[getFlag(FLAG.WORLD_PLAYLIST_INDEX)]);
        if (def.baseWorld() == pWorld)
        {
            if (def.isBossWorld())
            {
                returnValue.Add(SPRITE.ui_levelselect_level_boss_cleared);
            }
            else
            {
                returnValue.Add(SPRITE.ui_levelselect_level_pip_cleared);
            }
        }
        return returnValue;
    }

    
    public void addWorld(WORLD_DEF pWorld)
    {
        ConstantsLevel.instance.addWorld(_worldPlaylist, pWorld);
    }

    /// <summary>
    /// With pClear the index is set to -1 after clearing, replacing the 0 that clearWorldPlaylist
    /// writes. ENDLESS_ACTIVE progress above 0 picks the endless builder, and either builder
    /// receives the existing list.
    /// </summary>
    public void buildWorldPlaylist(bool pClear = true)
    {       
        
        if (pClear)
        {
            clearWorldPlaylist();
            setFlag(FLAG.WORLD_PLAYLIST_INDEX, -1);
        }

        if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.ENDLESS_ACTIVE) > 0)
        {
            ConstantsLevel.instance.buildEndlessGameWorldPlaylist(_worldPlaylist, false);
        }
        else
        {
            ConstantsLevel.instance.buildDefaultGameWorldPlaylist(_worldPlaylist, false);
        }
    }
    
    /// <summary>
    /// Collapses the playlist to base worlds in order of first appearance, skipping VELVET_ROOM,
    /// and reports in oCurrentIndex where the current entry's base world sits. E.g. [VELVET_ROOM,
    /// A1, A2, B1] with A1 and A2 sharing base A and index 2 gives [A, B] with oCurrentIndex 0.
    /// </summary>
    public List<WORLD_DEF> getCondensedWorldList(out int oCurrentIndex)
    {
        List<WORLD_DEF> returnValue = new List<WORLD_DEF>();
        oCurrentIndex = 0;

        WorldDefinition def;
        bool repeat;
        for(int i = 0; i < _worldPlaylist.Count; i++)
        {
            if(_worldPlaylist[i] == WORLD_DEF.VELVET_ROOM)
            {
                continue;
            }
            def = ConstantsLevel.instance.getWorldDef(_worldPlaylist[i]);

            repeat = false;
            for (int j = 0; j < returnValue.Count; j++)
            {
                if (returnValue[j] == def.baseWorld())
                {
                    if(i == getFlag(FLAG.WORLD_PLAYLIST_INDEX))
                    {
                        oCurrentIndex = j;
                    }
                    repeat = true;
                    break;
                }
            }
            if (repeat)
            {
                continue;
            }
            if (i == getFlag(FLAG.WORLD_PLAYLIST_INDEX))
            {
                oCurrentIndex = returnValue.Count;
            }

            returnValue.Add(def.baseWorld());

        }

        return returnValue;
    }
    #endregion    
    
    public bool hasRandomUnlocks()
    {
        return _randomUnlockList.Count > 0;
    }

    /// <summary>
    /// Reseeds a dedicated stream with pSeed on each call, so the same seed and the same remaining
    /// list yield the same pick. The picked entry is removed from the list, and an empty list gives
    /// NONE.
    /// </summary>
    public SAVE_PROGRESS getRandomUnlock(int pSeed)
    {
        if (_randomUnlockList.Count < 1)
        {
            return SAVE_PROGRESS.NONE;
        }
        string key = "random_unlock_session";
        SolterexCloud.instance.random.setSeed(key, pSeed);
        int index = SolterexCloud.instance.random.getRandomInt(0, _randomUnlockList.Count - 1, key);
        SAVE_PROGRESS returnValue = _randomUnlockList[index];
        _randomUnlockList.RemoveAt(index);
        return returnValue;
    }
    
    /// <summary>
    /// Adds one visit for each entry up to and including the current index; an index past the end
    /// records one END_GAME visit and stops there. When HARDMODE_ACTIVE is exactly 1, the same walk
    /// also records insanity visits.
    /// </summary>
    public void bakeWorldVisits(DataSlot pSlot)
    {
        for (int i = 0; i <= getFlag(FLAG.WORLD_PLAYLIST_INDEX); i++)
        {
            if (i >= _worldPlaylist.Count)
            {
                pSlot.modifyWorldVisits(WORLD_DEF.END_GAME, 1);
                break;
            }
            pSlot.modifyWorldVisits(_worldPlaylist[i], 1);
        }
        if(ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE)==1)
        {
            for (int i = 0; i <= getFlag(FLAG.WORLD_PLAYLIST_INDEX); i++)
            {
                if (i >= _worldPlaylist.Count)
                {
                    pSlot.modifyInsanityVisits(WORLD_DEF.END_GAME, 1);
                    break;
                }
                pSlot.modifyInsanityVisits(_worldPlaylist[i], 1);
            }
        }
    }

    /// <summary>
    /// Counts entries equal to tWorld up to and including the current index, stopping at the end of
    /// the playlist.
    /// </summary>
    public int getWorldVisits(WORLD_DEF tWorld)
    {
        int count = 0;
        for (int i = 0; i <= getFlag(FLAG.WORLD_PLAYLIST_INDEX); i++)
        {
            if (i >= _worldPlaylist.Count)
            {
                break;
            }
            if (_worldPlaylist[i] == tWorld)
            {
                count++;
            }
        }
        return count;
    }

    #region Unlock Retention

    private void _testEnemyKillUnlocks()
    {
    }

    private void _testPotionDrankUnlocks()
    {
    }

    private void _testMoneyGainedUnlocks()
    {
    }

    private void _testItemCountUnlocks()
    {
    }

    /// <summary>
    /// Called after every pickup. The yellow king test reads _equippedItems, so both items only
    /// need to have been picked up at some point this run; the twin-heart test needs two entries in
    /// the heart slot right now.
    /// </summary>
    private void _testEquipUnlocks()
    {
        if (hasEquippedItem(ITEM.EQUIP_RELIC_YELLOW_KINGS_EYE) && hasEquippedItem(ITEM.EQUIP_GRIMIORE_YELLOW_KING_VOLUME_1))
        {
            ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.YELLOW_KING_UNLOCKED, 1);
        }

        if (_equipment[CHARACTER_SLOT.HEART].list.Count >= 2)
        {
            Debug.Log("UNLOCKED TWIN HEART");
            ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_HEART_TWIN_HEART, 1);
        }

        if (hasEquippedItem(ITEM.EQUIP_RELIC_CUBIC_MYSTERY_BOX))
        {
            ConstantsPlayer.instance.slotData.setProgress(SAVE_PROGRESS.ITEM_RELIC_OBLATE_MYSTERY_BOX, 1);
        }
    }

    #endregion
}
