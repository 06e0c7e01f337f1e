/// <summary>
/// Defines a heart-slot organ carrying an AbilityDataPassiveProcPlagueCommon passive, built with
/// the argument 10 and added through _addAbil. It reports weight 3.0 and unlocks with the shared
/// ITEMS_PATCH_1_1 entry.
/// </summary>
public class ItemDefOrganHeartProcPlagueCommon : ItemDef
{
    public ItemDefOrganHeartProcPlagueCommon()
    {
        this._addAbil(new AbilityDataPassiveProcPlagueCommon(10), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_PROC_PLAGUE_COMMON;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_toxicpolyp;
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
