/*
 * Defines a follower-slot familiar item whose constructor adds only a fire speed gain of 1. It
 * overrides anim rather than sprite and returns a TRAIL follow type and a flip value of -1, along
 * with its id and a weight of 5.
 */
using UnityEngine;


public class ItemDefEquipFamiliarToroscubus : ItemDef
{
    public ItemDefEquipFamiliarToroscubus()
        : base()
    {
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 1.0f, false);
    }

    override public ITEM id() { return ITEM.EQUIP_FAMILIAR_TOROSCUBUS; }
    override public ANIM anim() { return ANIM.Items_follow_demon; }
    override public double weight() { return 5; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_FOLLOWER; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.TRAIL; }
    override public float flip() { return -1; }

}
