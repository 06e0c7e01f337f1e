using UnityEngine;

/// <summary>
/// Active ability: the player teleports to a random place.
/// </summary>
public class AbilityDataActiveTeleport : AbilityData {
    private bool _glyph;

    /// <summary>
    /// Whether the teleport glyph shows, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveTeleport(bool pGlyph, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _glyph = pGlyph;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_teleport";
    }

    /// <summary>
    /// Spends the cost, then teleports.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.teleportRandom(_glyph);
    }
}
