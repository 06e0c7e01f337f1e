/*
 * Defines a cosmetic-slot item with one active explosion ability, built with the same arguments as
 * the succubus item's. Its overrides return a fixed id, sprite, weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticSlime : ItemDef
{
    public ItemDefCosmeticSlime():base()
    {
        this._addAbil(new AbilityDataActiveAOEExplode(2f, 10, 3f, 4f, true), false);
    }
    override public ITEM id() { return ITEM.COSMETIC_SLIME; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_slime; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
