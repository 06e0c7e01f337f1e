/*
 * Periodic ability that heals. The amount given to the constructor fills the description text
 * through _descriptionParams and is passed to modifyPlayerHealth on every use.
 */
using UnityEngine;

public class AbilityDataPeriodicHot : AbilityData {

    /// <summary>
    /// Set once in the constructor and read by both the description and useAbility, so the shown
    /// and the applied numbers always match.
    /// </summary>
    private int _healAmount;
    public AbilityDataPeriodicHot(int pHealAmount, float pCooldownMaxRange1to10)
        : base(0f, pCooldownMaxRange1to10) {
        _healAmount = pHealAmount;
    }
    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PERIODIC;
    }
    override public bool displayCooldown() {
        return true;
    }

    override protected string _descriptionId() {
        return "abil_periodic_hot";
    }
    override protected object[] _descriptionParams() {
        return new object[] { _healAmount };
    }

    override public void useAbility() {
        base.useAbility();

        ConstantsPlayer.instance.gameData.modifyPlayerHealth(_healAmount, true);
    }
}
