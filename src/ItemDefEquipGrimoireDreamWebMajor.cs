/*
 * Defines a grimoire-slot item whose constructor adds a passive follower-laser ability built with
 * the argument 2. It overrides unlockRequirement to name an unlock, along with its fixed id,
 * sprite, weight, slot and ORBIT follow type.
 */
using UnityEngine;


public class ItemDefEquipGrimoireDreamWebMajor : ItemDef
{
    public ItemDefEquipGrimoireDreamWebMajor()
        : base()
    {
        this._addAbil(new AbilityDataPassiveFollowerLaser(2), false);
    }

    override public ITEM id() { return ITEM.EQUIP_GRIMOIRE_DREAM_WEB_MAJOR; }
    override public SPRITE sprite() { return SPRITE.sprite_pickups_books_big_16; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }
    override public UNLOCK unlockRequirement() { return UNLOCK.GRIMOIRE_DREAM_WEB_MAJOR; }

}
