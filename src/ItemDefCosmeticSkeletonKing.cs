/*
 * Defines a cosmetic-slot item. Its constructor adds an active plague ability, a passive plague
 * ability and four stat modifiers, trading max HP and damage for plague boost and magic regen, and
 * its overrides fix its id, sprite, weight and slot.
 */
using UnityEngine;


public class ItemDefCosmeticSkeletonKing : ItemDef
{
    public ItemDefCosmeticSkeletonKing():base()
    {
        this._addAbil(new AbilityDataActiveAOEPlague(1f, 14, 3f, 1f, true), false);
        this._addAbil(new AbilityDataPassivePlayerPlague(), false);
        this._addStat(CHARACTER_STAT.BOOST_PLAGUE, 30, false);
        // The two terms sum to a max HP modifier of -2.
        this._addStat(CHARACTER_STAT.HP_MAX, -1f -1f, false);
        this._addStat(CHARACTER_STAT.DAMAGE, -2f, false);
        this._addStat(CHARACTER_STAT.MAGIC_REGEN, 2f, false);
    }

    override public ITEM id() { return ITEM.COSMETIC_SKELETON_KING; }
    override public SPRITE sprite() { return SPRITE.sprite_item_aspectstone_king_frail; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
