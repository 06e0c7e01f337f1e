using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds the number its item
/// gives.
/// </summary>
public class AbilityDataPassivePlayerFlameThrower : AbilityDataPassiveBase {

    private int _num;

    public AbilityDataPassivePlayerFlameThrower(int pNum) {
        _num = pNum;
    }
    /// <summary>
    /// Flame bullets per shot, read by Player when it builds its attacks.
    /// </summary>
    public int num { get { return _num; } }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_player_flame_thrower";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _num };
    }
}
