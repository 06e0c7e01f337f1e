/*
 * Defines a cosmetic-slot item. Its constructor adds an active explosion ability and trades 1 max
 * HP for 2 damage and 3 move speed, and its overrides return a fixed id, sprite, weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticSuccubus : ItemDef
{
    public ItemDefCosmeticSuccubus():base()
    {
        this._addAbil(new AbilityDataActiveAOEExplode(2f, 10, 3f, 4f, true), false);
        this._addStat(CHARACTER_STAT.HP_MAX, -1f, false);//decrease
        this._addStat(CHARACTER_STAT.DAMAGE, 2f, false);//some
        this._addStat(CHARACTER_STAT.MOVE_SPEED, 3f, false);//increase

    }
    override public ITEM id() { return ITEM.COSMETIC_SUCCUBUS; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_succubus; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
