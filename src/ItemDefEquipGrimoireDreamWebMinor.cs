/*
 * Defines a grimoire-slot item whose constructor adds a passive follower-laser ability built with
 * the argument 1, the major version's 2 halved. Its overrides return a fixed id, sprite, weight,
 * slot and ORBIT follow type.
 */
using UnityEngine;


public class ItemDefEquipGrimoireDreamWebMinor : ItemDef
{
    public ItemDefEquipGrimoireDreamWebMinor()
        : base()
    {
        this._addAbil(new AbilityDataPassiveFollowerLaser(1), false);
    }
    override public ITEM id() { return ITEM.EQUIP_GRIMIORE_DREAM_WEB_MINOR; }
    override public SPRITE sprite() { return SPRITE.sprite_pickups_books_15; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }

}
