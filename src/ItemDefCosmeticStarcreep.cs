/*
 * Defines a cosmetic-slot item. Its constructor registers an active teleport, a passive ability, a
 * max HP gain of 2 and a damage gain of 2.5, and its overrides give a fixed id, sprite, weight and
 * slot.
 */
using UnityEngine;


public class ItemDefCosmeticStarcreep : ItemDef
{
    public ItemDefCosmeticStarcreep()
        : base()
    {
        this._addAbil(new AbilityDataActiveTeleport(true, 2f, 1f), false);
        this._addAbil(new AbilityDataPassiveNoOrgans(), false);
        this._addStat(CHARACTER_STAT.HP_MAX, 2.0f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, 2.5f, false);
    }

    override public ITEM id() { return ITEM.COSMETIC_STARCREEP; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_starcreep; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
