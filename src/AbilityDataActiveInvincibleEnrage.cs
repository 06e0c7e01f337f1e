using UnityEngine;

/// <summary>
/// Active ability: the invincible-enrage buff; the player takes no damage while it lasts.
/// </summary>
public class AbilityDataActiveInvincibleEnrage : AbilityData {
    private float _duration;

    /// <summary>
    /// Buff duration in seconds, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveInvincibleEnrage(float pDuration, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _duration = pDuration;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_invincible_enrage";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _duration };
    }

    /// <summary>
    /// Spends the cost, then gives the buff.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.addBuff(BUFF.INVINCIBLE_ENRAGE, 1, _duration);
    }
}
