/*
 * Defines a grimoire-slot item whose constructor adds one passive follower-fear ability built with
 * the argument 1. Its overrides return a fixed id, sprite, weight of 10, grimoire slot and ORBIT
 * follow type.
 */
using UnityEngine;



public class ItemDefEquipGrimoireFearLesser : ItemDef
{
    public ItemDefEquipGrimoireFearLesser()
        : base()
    {
        this._addAbil(new AbilityDataPassiveFollowerFear(1), false);
    }

    override public ITEM id() { return ITEM.EQUIP_GRIMIORE_FEAR_LESSER; }
    override public SPRITE sprite() { return SPRITE.sprite_pickups_grimoires_horror1_float; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }

}
