using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds the number its item
/// gives.
/// </summary>
public class AbilityDataPassiveFollowerPlague : AbilityDataPassiveBase {

    private int _num;

    public AbilityDataPassiveFollowerPlague(int pNum) {
        _num = pNum;
    }
    /// <summary>
    /// The grimoire's strength: 1 for a lesser tome, more for the greater ones.
    /// </summary>
    public int num { get { return _num; } }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_follower_plague";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _num };
    }
}
