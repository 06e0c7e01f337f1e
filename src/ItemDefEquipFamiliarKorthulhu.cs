/*
 * Defines a follower-slot familiar item whose constructor adds one periodic ability. It overrides
 * anim rather than sprite and returns a TRAIL follow type and a flip value of -1, along with its
 * id and a weight of 5.
 */
using UnityEngine;


public class ItemDefEquipFamiliarKorthulhu : ItemDef
{
    public ItemDefEquipFamiliarKorthulhu()
        : base()
    {
        this._addAbil(new AbilityDataPeriodicHot(1, 35f), false);
    }

    override public ITEM id() { return ITEM.EQUIP_FAMILIAR_KORTHULHU; }
    override public ANIM anim() { return ANIM.Items_follow_cthulu; }
    override public double weight() { return 5; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_FOLLOWER; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.TRAIL; }
    override public float flip() { return -1; }

}
