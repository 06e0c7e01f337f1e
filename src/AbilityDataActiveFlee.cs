using UnityEngine; using System.Collections.Generic;

/// <summary>
/// Active ability: enemies in range are struck with fear and flee from the player.
/// </summary>
public class AbilityDataActiveFlee : AbilityData {
    private const float _FEAR_DURATION = 3f;
    private int _numTargets;

    /// <summary>
    /// Most enemies feared, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveFlee(int pNumTargets, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _numTargets = pNumTargets;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_flee";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numTargets };
    }

    /// <summary>
    /// Spends the cost, shows the fear glyph, then gives each enemy in range, up to the
    /// limit, a sure fear status.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        ConstantsEvent.instance.spawnGlyph(GLYPH_POWER.EXPLODE, SPRITE.sprite_effect_ability_glyph_fear1, SPRITE.sprite_effect_ability_glyph_fear2);
        List<TileEntity> enemies = World.player.enemiesInRange;
        int count = Mathf.Min(_numTargets, enemies.Count);
        for (int i = 0; i < count; i++) {
            enemies[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.FEAR, _FEAR_DURATION, 1f)}));
        }
    }
}
