/// <summary>
/// Defines a heart-slot organ that grants no stats and instead attaches a new
/// AbilityDataPassivePowerfulMenNeverDodge through _addAbil, so each definition object builds its
/// own ability instance. It weighs 8.0 and is gated by its own unlock entry.
/// </summary>
public class ItemDefOrganHeartElinburgsHeart : ItemDef
{
    public ItemDefOrganHeartElinburgsHeart()
    {
        this._addAbil(new AbilityDataPassivePowerfulMenNeverDodge(), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_ELINBURGS_HEART;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_elinbergheart;
    }

    public override double weight()
    {
        return 8.0;
    }

    public override CHARACTER_SLOT slot()
    {
        return CHARACTER_SLOT.HEART;
    }

    public override UNLOCK unlockRequirement()
    {
        return UNLOCK.ORGAN_HEART_ELINBURGS_HEART;
    }
}
