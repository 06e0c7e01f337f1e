using UnityEngine;

/// <summary>
/// Active ability: heals the player.
/// </summary>
public class AbilityDataActiveHeal : AbilityData {
    private int _healAmount;

    /// <summary>
    /// Health restored, then magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActiveHeal(int pHealAmount, float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
        _healAmount = pHealAmount;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_heal";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _healAmount };
    }

    /// <summary>
    /// Spends the cost, then heals through the player, as a health pickup does.
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        World.player.takeInteraction(InteractionPacket.pass(INTERACTION.HEALTH, new object[]{"amt", _healAmount}));
    }
}
