/*
 * Defines a cosmetic-slot item. Its constructor registers an active random-potion ability, a
 * passive potion-identifying ability and a move speed gain of 2, and its overrides fix its id,
 * sprite, weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticScientist : ItemDef
{
    public ItemDefCosmeticScientist():base()
    {
        this._addAbil(new AbilityDataActivePotionRandom(5f, 12f), false);
        this._addAbil(new AbilityDataPassiveIdentifyPotions(), false);//identify
        this._addStat(CHARACTER_STAT.MOVE_SPEED, 2f, false);

    }

    override public ITEM id() { return ITEM.COSMETIC_SCIENTIST; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_scientist; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
