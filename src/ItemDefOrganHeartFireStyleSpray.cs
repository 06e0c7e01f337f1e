/// <summary>
/// Defines a heart-slot organ that carries no stat changes, only an
/// AbilityDataPassiveFireStyleSpray passive attached through _addAbil. It has weight 1.0 and shares
/// the ITEMS_PATCH_1_1 unlock entry with the shotgun variant.
/// </summary>
public class ItemDefOrganHeartFireStyleSpray : ItemDef
{
    public ItemDefOrganHeartFireStyleSpray()
    {
        this._addAbil(new AbilityDataPassiveFireStyleSpray(), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_FIRE_STYLE_SPRAY;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_unstableheart;
    }

    public override double weight()
    {
        return 1.0;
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
