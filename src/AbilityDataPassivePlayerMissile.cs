using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds the number its item
/// gives.
/// </summary>
public class AbilityDataPassivePlayerMissile : AbilityDataPassiveBase {

    private int _num;

    public AbilityDataPassivePlayerMissile(int pNum) {
        _num = pNum;
    }
    /// <summary>
    /// Missiles per volley, read by Player when it builds its attacks.
    /// </summary>
    public int num { get { return _num; } }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_player_missile";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _num };
    }
}
