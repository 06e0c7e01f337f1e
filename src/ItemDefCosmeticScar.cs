/*
 * Defines a cosmetic-slot item whose constructor registers a single active explosion ability. Its
 * overrides return a fixed id, sprite, weight of 10 and the cosmetic slot.
 */
using UnityEngine;


public class ItemDefCosmeticScar : ItemDef
{
    public ItemDefCosmeticScar():base()
    {
        this._addAbil(new AbilityDataActiveAOEExplode(14f, 14, 5f, 2f, true), false);
    }
    override public ITEM id() { return ITEM.COSMETIC_SCAR; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_scar; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
