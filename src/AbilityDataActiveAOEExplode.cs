using UnityEngine;

/// <summary>
/// Active ability: an explosion, a ring of explosive bullets around the player.
/// </summary>
public class AbilityDataActiveAOEExplode : AbilityData {
    private float _damage;
    private int _numBullets;
    private bool _intense;

    /// <summary>
    /// Damage per bullet and bullets in the ring, magic cost, cooldown in seconds, and whether
    /// the blast adds the shockwave and flash.
    /// </summary>
    public AbilityDataActiveAOEExplode(float pDamage, int pNumBullets, float pMagicCost, float pCooldown, bool pIntense)
        : base(pMagicCost, pCooldown) {
        _damage = pDamage;
        _numBullets = pNumBullets;
        _intense = pIntense;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_aoe_explode";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numBullets };
    }

    /// <summary>
    /// Spends the cost, then explodes with the explosion glyph and sound, as the explosion
    /// potion does.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doExplode(_numBullets, _damage, true, _intense, true);
    }
}
