/*
 * Defines a grimoire-slot item whose constructor adds only a fire speed modifier of 12. Its
 * overrides return a fixed id, the fpo_pickup sprite, a weight of 10, the grimoire slot and the
 * ORBIT follow type.
 */
using UnityEngine;

/*
=============================================
DEV grimoire
*/

public class ItemDefEquipGrimoireDev : ItemDef
{
    public ItemDefEquipGrimoireDev()
        : base()
    {
        this._addStat(CHARACTER_STAT.FIRE_SPEED, 12.0f, false);
    }
    
    override public ITEM id() { return ITEM.EQUIP_GRIMIORE_DEV; }
    override public SPRITE sprite() { return SPRITE.fpo_pickup; }
    override public double weight() { return 10; }
    override public CHARACTER_SLOT slot() { return CHARACTER_SLOT.EQUIP_GRIMOIRE; }
    override public FOLLOW_TYPE follow() { return FOLLOW_TYPE.ORBIT; }

}
