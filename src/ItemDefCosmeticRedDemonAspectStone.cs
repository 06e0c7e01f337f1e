/*
 * Defines a cosmetic-slot item. Its constructor adds a damage gain of 2.5, a move speed loss of 2
 * and one active ability, and its overrides give a fixed id, sprite and slot with a weight of 5
 * instead of 10.
 */
using UnityEngine;


public class ItemDefCosmeticRedDemonAspectStone : ItemDef
{
    public ItemDefCosmeticRedDemonAspectStone():base()
    {
        this._addStat(CHARACTER_STAT.DAMAGE, 2.5f, false);//some
        this._addStat(CHARACTER_STAT.MOVE_SPEED, -2f, false);//decrease
        this._addAbil(new AbilityDataActivePlayerExtraBeams(2, 1f, 8f), false);

    }
    override public ITEM id() { return ITEM.COSMETIC_RED_DEMON_ASPECT_STONE; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_demon_red; }
    override public double weight() { return 5; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
