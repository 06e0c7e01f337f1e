/*
 * Defines a grimoire-slot item whose constructor adds one passive follower-plague ability built
 * with the argument 1. Its overrides return a fixed id, sprite, weight of 10, grimoire slot and
 * ORBIT follow type.
 */
using UnityEngine;

public class ItemDefEquipGrimoireBloodstoneBibleOldTestament : ItemDef
{
    public ItemDefEquipGrimoireBloodstoneBibleOldTestament()
        : base()
    {
        this._addAbil(new AbilityDataPassiveFollowerPlague(1), false);
    }
    override public ITEM id() { return ITEM.EQUIP_GRIMIORE_BLOODSTONE_BIBLE_OLD_TESTAMENT; }
    override public SPRITE sprite() { return SPRITE.sprite_pickups_books_05; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }

}
