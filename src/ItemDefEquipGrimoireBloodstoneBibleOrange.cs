/*
 * Defines a grimoire-slot item built like the old testament one, but its constructor passes 2 to
 * the follower-plague ability. Besides the usual id, sprite, weight, slot and ORBIT follow type
 * overrides, it names an unlock requirement through unlockRequirement.
 */
using UnityEngine;


public class ItemDefEquipGrimoireBloodstoneBibleOrange : ItemDef
{
    public ItemDefEquipGrimoireBloodstoneBibleOrange()
        : base()
    {
        this._addAbil(new AbilityDataPassiveFollowerPlague(2), false);
    }
    override public ITEM id() { return ITEM.EQUIP_GRIMOIRE_BLOODSTONE_BIBLE_ORANGE_TESTAMENT; }
    override public SPRITE sprite() { return SPRITE.sprite_pickups_books_big_06; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }
    override public UNLOCK unlockRequirement() {return UNLOCK.GRIMOIRE_BLOODSTONE_BIBLE_ORANGE;}

}
