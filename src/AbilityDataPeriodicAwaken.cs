/*
 * Periodic ability with a visible cooldown. Each use first runs the base use logic, then fires two
 * global events: a small glyph with no sprites, and a res wave at the player's current position
 * with 125f.
 */
using UnityEngine;

public class AbilityDataPeriodicAwaken : AbilityData {

    /// <summary>
    /// The first base argument is fixed at 0 and the cooldown range is passed on unchanged.
    /// </summary>
    public AbilityDataPeriodicAwaken(float pCooldownMaxRange1to10)
        : base(0f, pCooldownMaxRange1to10) {
        
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PERIODIC;
    }
    override public bool displayCooldown() {
        return true;
    }

    override protected string _descriptionId() {
        return "abil_periodic_awaken";
    }

    override public void useAbility() {
        base.useAbility();

        ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.SMALL, SPRITE.NONE, SPRITE.NONE, 0f, 0f, 0f);
        ConstantsEvent.instance.resWave(World.player.pos, 125f);
    }
}
