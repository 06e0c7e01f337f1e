using UnityEngine; using System.Collections.Generic;

/// <summary>
/// Active ability: smites enemies in range. With AbilityDataPassivePlayerKnockbackOnHolyWord
/// the smitten are also knocked back.
/// </summary>
public class AbilityDataActiveHolyWord : AbilityData {
    private const float _SMITE_DAMAGE = 2f;
    private int _numTargets;

    /// <summary>
    /// Most enemies smitten, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveHolyWord(int pNumTargets, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _numTargets = pNumTargets;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_holy_word";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _numTargets };
    }

    /// <summary>
    /// Spends the cost, then smites random enemies in range with the fire glyph and a screen
    /// shake. The knockback is the status of the player's knockback bullet, always applied.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.doSmite(_numTargets, _SMITE_DAMAGE, true, true, true);

        if (ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerKnockbackOnHolyWord>()) {
            List<TileEntity> enemies = World.player.enemiesInRange;
            int count = Mathf.Min(_numTargets, enemies.Count);
            for (int i = 0; i < count; i++) {
                enemies[i].takeInteraction(InteractionPacket.pass(INTERACTION.STATUS, new object[]{"status", new StatusBase(STATUS_TYPE.KNOCKBACK, 0.01f, 3f)}));
            }
        }
    }
}
