/*
 * Defines a cosmetic-slot item. Its constructor registers one active and one passive ability, a
 * damage gain of 2.5 and a fire speed loss of 4, and its overrides return a fixed id, sprite,
 * weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticPumpkin : ItemDef
{
    public ItemDefCosmeticPumpkin():base()
    {
        this._addAbil(new AbilityDataActiveFlee(100, 5f, 8f), false);
        this._addAbil(new AbilityDataPassivePlayerBulletsFear(), false);
        this._addStat(CHARACTER_STAT.DAMAGE, 2.5f, false);//some
        this._addStat(CHARACTER_STAT.FIRE_SPEED, -4f, false);//decrease

    }

    override public ITEM id() { return ITEM.COSMETIC_PUMPKIN; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_pumpkinman; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
