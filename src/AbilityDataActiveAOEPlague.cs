using UnityEngine;

/// <summary>
/// Active ability: a ring of plague bullets bursts out from the player.
/// </summary>
public class AbilityDataActiveAOEPlague : AbilityData {
    private float _damage;
    private int _numBullets;
    private bool _isSuper;

    /// <summary>
    /// Damage per bullet and bullets in the ring, magic cost, cooldown in seconds, and whether
    /// the ring uses the super plague bullet.
    /// </summary>
    public AbilityDataActiveAOEPlague(float pDamage, int pNumBullets, float pMagicCost, float pCooldown, bool pIsSuper)
        : base(pMagicCost, pCooldown) {
        _damage = pDamage;
        _numBullets = pNumBullets;
        _isSuper = pIsSuper;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_aoe_plague";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numBullets };
    }

    /// <summary>
    /// Spends the cost, then fires the ring with the plague glyph.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doExplodePlague(_numBullets, _damage, true, _isSuper);
    }
}
