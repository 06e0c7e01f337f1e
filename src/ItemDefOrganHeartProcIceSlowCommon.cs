/// <summary>
/// Defines a heart-slot organ whose only effect is an AbilityDataPassiveProcIceSlowCommon passive,
/// built with the argument 7 and added through _addAbil. It weighs 3.0 and unlocks with the shared
/// ITEMS_PATCH_1_1 entry.
/// </summary>
public class ItemDefOrganHeartProcIceSlowCommon : ItemDef
{
    public ItemDefOrganHeartProcIceSlowCommon()
    {
        this._addAbil(new AbilityDataPassiveProcIceSlowCommon(7), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_PROC_ICE_SLOW_COMMON;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_icepiercedheart;
    }

    public override double weight()
    {
        return 3.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }

    public override UNLOCK unlockRequirement()
    {
        return UNLOCK.ITEMS_PATCH_1_1;
    }
}
