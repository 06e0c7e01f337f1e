using UnityEngine;

/// <summary>
/// Active ability: the fire crasher buff, which adds a spiral of fire-crash bullets to the
/// player's attacks while it lasts.
/// </summary>
public class AbilityDataActiveAOEFireCrash : AbilityData {
    private float _duration;

    /// <summary>
    /// Buff duration in seconds, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveAOEFireCrash(float pDuration, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _duration = pDuration;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_aoe_fire_crash";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _duration };
    }

    /// <summary>
    /// Spends the cost, then gives the buff; using it again while it runs refreshes it.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.addBuff(BUFF.FIRE_CRASHER, 1, _duration);
    }
}
