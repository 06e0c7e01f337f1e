/*
 * A passive ability that adds only its description key; its type repeats the base's PASSIVE.
 */
using UnityEngine;

public class AbilityDataPassiveDamageOnTouch : AbilityDataPassiveBase {

    override public ABILITY_TYPE type() {
        return ABILITY_TYPE.PASSIVE;
    }

    override protected string _descriptionId() {
        return "abil_passive_damage_on_touch";
    }
}
