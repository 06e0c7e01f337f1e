/*
 * Defines a cosmetic-slot item. Its constructor registers one active ability and three stat
 * modifiers, and its overrides return a fixed id, sprite, weight of 10 and slot.
 */
using UnityEngine;


public class ItemDefCosmeticPriest : ItemDef
{
    public ItemDefCosmeticPriest():base()
    {
        this._addAbil(new AbilityDataActiveHolyWord(100, 4f, 9f), false);
        this._addStat(CHARACTER_STAT.HP_MAX, 1f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, 2.5f, false);//some
        // The two terms sum to a move speed modifier of -4, twice the -2 used by the red demon
        // stone.
        this._addStat(CHARACTER_STAT.MOVE_SPEED, -2f-2f, false);//decrease

    }

    override public ITEM id() { return ITEM.COSMETIC_PRIEST; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_priest; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
