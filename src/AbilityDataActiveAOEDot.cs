using UnityEngine;

/// <summary>
/// Active ability: a ring of entropy bullets bursts out from the player.
/// </summary>
public class AbilityDataActiveAOEDot : AbilityData {
    private float _damage;
    private int _numBullets;

    /// <summary>
    /// Damage per bullet and bullets in the ring, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveAOEDot(float pDamage, int pNumBullets, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _damage = pDamage;
        _numBullets = pNumBullets;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_aoe_dot";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numBullets };
    }

    /// <summary>
    /// Spends the cost, then fires the ring with the entropy glyph.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doExplodeDot(_numBullets, _damage, true);
    }
}
