/// <summary>
/// Defines a heart-slot organ that adds no stats and attaches an
/// AbilityDataPassiveProcKnockbackCommon passive, built with the argument 10, through _addAbil. It
/// weighs 3.0 and unlocks with the shared ITEMS_PATCH_1_1 entry.
/// </summary>
public class ItemDefOrganHeartProcKnockbackCommon : ItemDef
{
    public ItemDefOrganHeartProcKnockbackCommon()
    {
        this._addAbil(new AbilityDataPassiveProcKnockbackCommon(10), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_PROC_KNOCKBACK_COMMON;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_bladedheart;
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
