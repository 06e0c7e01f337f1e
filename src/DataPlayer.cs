/*
 * Holds a player's lifetime statistics: win and run counts per desecration level, plus floors
 * passed, playtime, best floor, best insanity floor, best score and highest desecration. The
 * constructor copies a SaveDataPlayer's parallel key/value lists into two dictionaries. Gameplay
 * code updates the counts through incrementRuns, incrementFloorsPassed and the setters.
 * serlializeableData flattens everything back into a fresh SaveDataPlayer. The two dictionaries
 * are the state most methods share; dispose nulls them, after which every method that reads them
 * throws, so dispose must be the last call.
 */
using System.Collections.Generic;

public class DataPlayer
{
    /// <summary>
    /// Maps a desecration level to its number of won runs; incrementRuns and setWinsAtDesecration
    /// never add a zero entry, and the getters report a missing level as 0.
    /// </summary>
    private Dictionary<int, int> _winsAtDesecration;
    private Dictionary<int, int> _runsAtDesecration;
    private int _totalFloorsPassed;
    /// <summary>
    /// Highest desecration level seen by incrementRuns or loaded from save; ToString prints one row
    /// for each level from 0 up to it.
    /// </summary>
    private int _maxDesecration;
    private float _timePlayed;
    private int _maxInsanityFloor;
    private int _maxFloor;
    private int _maxScore;

    /// <summary>
    /// With null save data every count starts at zero and both dictionaries start empty. Otherwise
    /// each keys list is read pairwise by index with its values list, so a values list must be at
    /// least as long as its keys list, and a repeated key makes Dictionary.Add throw.
    /// </summary>
    public DataPlayer(SaveDataPlayer pSaveData)
    {
        _winsAtDesecration = new Dictionary<int, int>();
        _runsAtDesecration = new Dictionary<int, int>();
        _totalFloorsPassed = 0;
        _timePlayed = 0;
        _maxDesecration = 0;
        _maxInsanityFloor = 0;
        if (pSaveData != null)
        {
            for (int i = 0; i < pSaveData.winsAtDesecrationKeys.Count; i++)
            {
                this._winsAtDesecration.Add(pSaveData.winsAtDesecrationKeys[i], pSaveData.winsAtDesecrationValues[i]);
            }
            for (int i = 0; i < pSaveData.runsAtDesecrationKeys.Count; i++)
            {
                this._runsAtDesecration.Add(pSaveData.runsAtDesecrationKeys[i], pSaveData.runsAtDesecrationValues[i]);
            }
            _totalFloorsPassed = pSaveData.totalFloorsPassed;
            _timePlayed = pSaveData.timePlayed;
            _maxDesecration = pSaveData.maxDesecration;
            _maxInsanityFloor = pSaveData.maxInsanityFloor;
            _maxScore = pSaveData.maxScore;
            _maxFloor = pSaveData.maxFloor;
        }
    }

    public void dispose()
    {
        _winsAtDesecration = null;
        _runsAtDesecration = null;
    }

    /// <summary>
    /// Writes each dictionary entry into parallel key and value lists at the same index, the layout
    /// the constructor reads back; entry order follows dictionary enumeration. Relies on the new
    /// SaveDataPlayer already having its four lists created.
    /// </summary>
    public SaveDataPlayer serlializeableData()
    {
        SaveDataPlayer result = new SaveDataPlayer();
        foreach (int key in this._winsAtDesecration.Keys)
        {
            result.winsAtDesecrationKeys.Add(key);
            result.winsAtDesecrationValues.Add(this._winsAtDesecration[key]);
        }
        foreach (int key in this._runsAtDesecration.Keys)
        {
            result.runsAtDesecrationKeys.Add(key);
            result.runsAtDesecrationValues.Add(this._runsAtDesecration[key]);
        }
        result.totalFloorsPassed = _totalFloorsPassed;
        result.timePlayed = _timePlayed;
        result.maxDesecration = _maxDesecration;
        result.maxInsanityFloor = _maxInsanityFloor;
        result.maxFloor = _maxFloor;
        result.maxScore = _maxScore;
        return result;
    }

    public float timePlayed
    {
        get
        {
            return _timePlayed;
        }
        set
        {
            _timePlayed = value;
        }
    }

    /// <summary>
    /// Returns the live dictionary, so edits made through it skip the maxDesecration tracking done
    /// in incrementRuns.
    /// </summary>
    public Dictionary<int, int> winsAtDesecration
    {
        get
        {
            return _winsAtDesecration;
        }
    }

    public Dictionary<int, int> runsAtDesecration
    {
        get
        {
            return _runsAtDesecration;
        }
    }

    public int totalFloorsPassed
    {
        get
        {
            return _totalFloorsPassed;
        }
        set
        {
            _totalFloorsPassed = value;
        }
    }

    /// <summary>
    /// Read-only, and only incrementRuns raises it, so a level set higher through
    /// setRunsAtDesecration is left out of ToString.
    /// </summary>
    public int maxDesecration
    {
        get
        {
            return _maxDesecration;
        }
    }

    public int maxInsanityFloor
    {
        get
        {
            return _maxInsanityFloor;
        }
        set
        {
            _maxInsanityFloor = value;
        }
    }

    public int maxFloor
    {
        get
        {
            return _maxFloor;
        }
        set
        {
            _maxFloor = value;
        }
    }

    public int maxScore
    {
        get
        {
            return _maxScore;
        }
        set
        {
            _maxScore = value;
        }
    }

    /// <summary>
    /// Sums wins across all levels, e.g. {0:2, 3:1} gives 3.
    /// </summary>
    public int totalWins
    {
        get
        {
            int val = 0;
            foreach (int i in _winsAtDesecration.Values)
            {
                val += i;
            }
            return val;
        }
    }

    /// <summary>
    /// Records one finished run at pDesecration, and also a win when pWin is true; a missing level
    /// starts at 0 before the increment, so a first win at level 2 yields wins[2]=1 and runs[2]=1.
    /// </summary>
    public void incrementRuns(bool pWin, int pDesecration)
    {
        if (pWin)
        {
            if (!_winsAtDesecration.ContainsKey(pDesecration))
            {
                _winsAtDesecration.Add(pDesecration, 0);
            }
            _winsAtDesecration[pDesecration]++;
        }
        if (!_runsAtDesecration.ContainsKey(pDesecration))
        {
            _runsAtDesecration.Add(pDesecration, 0);
        }
        _runsAtDesecration[pDesecration]++;
        if (pDesecration > _maxDesecration)
        {
            _maxDesecration = pDesecration;
        }
    }

    /// <summary>
    /// Pre-increment returns the new total, e.g. 4 becomes 5 and 5 is returned.
    /// </summary>
    public int incrementFloorsPassed()
    {
        return ++_totalFloorsPassed;
    }

    public int getRunsAtDesecration(int pDes)
    {
        if (!_runsAtDesecration.ContainsKey(pDes))
        {
            return 0;
        }
        return _runsAtDesecration[pDes];
    }

    /// <summary>
    /// Values below 1 are ignored, so this cannot set a level to zero or remove it; otherwise the
    /// entry is added or overwritten, and maxDesecration is not changed.
    /// </summary>
    public void setRunsAtDesecration(int pDes, int pRuns)
    {
        if (pRuns < 1)
        {
            return;
        }
        if (!_runsAtDesecration.ContainsKey(pDes))
        {
            _runsAtDesecration.Add(pDes, pRuns);
            return;
        }
        _runsAtDesecration[pDes] = pRuns;
    }

    public int getWinsAtDesecration(int pDes)
    {
        if (!_winsAtDesecration.ContainsKey(pDes))
        {
            return 0;
        }
        return _winsAtDesecration[pDes];
    }

    /// <summary>
    /// Same rules as setRunsAtDesecration: counts below 1 are dropped and maxDesecration stays as
    /// it is.
    /// </summary>
    public void setWinsAtDesecration(int pDes, int pWins)
    {
        if (pWins < 1)
        {
            return;
        }
        if (!_winsAtDesecration.ContainsKey(pDes))
        {
            _winsAtDesecration.Add(pDes, pWins);
            return;
        }
        _winsAtDesecration[pDes] = pWins;
    }

    /// <summary>
    /// Emits one line per level from 0 through maxDesecration, using 0 for levels with no entry,
    /// then the playtime; with maxDesecration 1 it prints rows for levels 0 and 1.
    /// </summary>
    public override string ToString()
    {
        string val = string.Empty;
        for (int i = 0; i <= _maxDesecration; i++)
        {
            val += string.Format("DESECRATION: {0} WINS: {1} RUNS: {2}\n", i, getWinsAtDesecration(i), getRunsAtDesecration(i));
        }
        val += "PLAYTIME: " + _timePlayed.ToString();
        return val;
    }
}
