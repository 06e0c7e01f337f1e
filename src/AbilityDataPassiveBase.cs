using UnityEngine;

/// <summary>
/// An always-on ability: no magic cost and no cooldown. Most passives only mark that the player
/// has them; the classes that check for them (hasAbility) hold the effect.
/// </summary>
public abstract class AbilityDataPassiveBase : AbilityData {

    public AbilityDataPassiveBase()
        : base(0f, 0f) {
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }
}
