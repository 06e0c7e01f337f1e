/*
 * Defines a cosmetic-slot item whose constructor registers a single active AOE ability. Its
 * overrides return a fixed id, sprite, weight of 10 and the cosmetic slot.
 */
using UnityEngine;


public class ItemDefCosmeticWoman : ItemDef
{
    public ItemDefCosmeticWoman()
        : base()
    {
        this._addAbil(new AbilityDataActiveAOEDot(2f, 16, 4f, 3f), false);
    }
    override public ITEM id() { return ITEM.COSMETIC_WOMAN; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_seeker; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
