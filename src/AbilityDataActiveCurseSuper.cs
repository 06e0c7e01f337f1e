using UnityEngine;

/// <summary>
/// Active ability: curses enemies in range with ice slow, entropy and plague, then damages
/// them.
/// </summary>
public class AbilityDataActiveCurseSuper : AbilityData {
    private int _numTargets;
    private int _numAfflictions;

    /// <summary>
    /// Most enemies cursed and afflictions on each, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveCurseSuper(int pNumTargets, int pNumAfflictions, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _numTargets = pNumTargets;
        _numAfflictions = pNumAfflictions;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_curse_super";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numTargets };
    }

    /// <summary>
    /// Spends the cost, then curses random enemies in range with the fear glyph, at normal
    /// damage and without harming the player.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doCurse(_numTargets, _numAfflictions, true, true, 1f, false);
    }
}
