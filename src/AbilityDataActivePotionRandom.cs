using UnityEngine;

/// <summary>
/// Active ability: the player drinks a random potion.
/// </summary>
public class AbilityDataActivePotionRandom : AbilityData {

    /// <summary>
    /// Magic cost and cooldown in seconds.
    /// </summary>
    public AbilityDataActivePotionRandom(float pMagicCost, float pCooldown)
        : base(pMagicCost, pCooldown) {
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.ACTIVE;
    }

    override protected string _descriptionId() {
        return "abil_active_potion_random";
    }

    /// <summary>
    /// Spends the cost, then applies one potion drawn evenly from SMALL_HEAL to DIZZY, the types
    /// that drop (the later ones have no weight).
    /// </summary>
    override public void useAbility() {
        base.useAbility();

        POTION_TYPE potion = (POTION_TYPE)SolterexCloud.instance.random.getRandomInt((int)POTION_TYPE.SMALL_HEAL, (int)POTION_TYPE.DIZZY);
        World.player.takeInteraction(InteractionPacket.pass(INTERACTION.POTION, new object[]{"type", potion}));
    }
}
