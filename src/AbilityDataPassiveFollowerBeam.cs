using UnityEngine;

/// <summary>
/// Passive ability that reports its type and description key and holds the number its item
/// gives.
/// </summary>
public class AbilityDataPassiveFollowerBeam : AbilityDataPassiveBase {

    private int _num;

    public AbilityDataPassiveFollowerBeam(int pNum) {
        _num = pNum;
    }

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_follower_beam";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _num };
    }
}
