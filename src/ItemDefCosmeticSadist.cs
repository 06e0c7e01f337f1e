/*
 * Defines a cosmetic-slot item whose constructor registers a single periodic ability. Its
 * overrides fix the sprite, weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticSadist : ItemDef
{
    public ItemDefCosmeticSadist():base()
    {
        this._addAbil(new AbilityDataPeriodicAwaken(20f), false);
    }
    override public SPRITE sprite() { return SPRITE.fpo_pickup; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
