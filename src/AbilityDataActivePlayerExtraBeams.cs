using UnityEngine;

/// <summary>
/// Active ability: the spread-shot buff; each stack adds a bullet (or beam) to every shot
/// while it lasts.
/// </summary>
public class AbilityDataActivePlayerExtraBeams : AbilityData {
    private int _numBeams;

    /// <summary>
    /// Extra bullets per shot (buff stacks), then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActivePlayerExtraBeams(int pNumBeams, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _numBeams = pNumBeams;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_player_extra_beams";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numBeams };
    }

    /// <summary>
    /// Spends the cost, then adds the stacks.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.addBuff(BUFF.SPREAD_SHOT, _numBeams);
    }
}
