using UnityEngine;

/// <summary>
/// Active ability: lasers spin around the player for a while.
/// </summary>
public class AbilityDataActiveLaserSpin : AbilityData {
    private int _numLasers;
    private float _lifetime;
    private float _damage;

    /// <summary>
    /// Lasers, their lifetime in seconds and their damage, then magic cost and cooldown in
    /// seconds.
    /// </summary>
    public AbilityDataActiveLaserSpin(int pNumLasers, float pLifetime, float pDamage, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _numLasers = pNumLasers;
        _lifetime = pLifetime;
        _damage = pDamage;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_laser_spin";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numLasers };
    }

    /// <summary>
    /// Spends the cost, then starts the spin with the laser-spin glyph.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doLaserSpin(_numLasers, _lifetime, _damage, true);
    }
}
