/// <summary>
/// Defines a heart-slot organ whose only effect is an AbilityDataPassiveFireStyleShotgun passive,
/// added through _addAbil in the constructor. Its weight is 1.0, and it unlocks with
/// ITEMS_PATCH_1_1 rather than an entry of its own.
/// </summary>
public class ItemDefOrganHeartFireStyleShotgun : ItemDef
{
    public ItemDefOrganHeartFireStyleShotgun()
    {
        this._addAbil(new AbilityDataPassiveFireStyleShotgun(), false);
    }

    public override ITEM id()
    {
        return ITEM.ORGAN_HEART_FIRE_STYLE_SHOTGUN;
    }

    public override SPRITE sprite()
    {
        return SPRITE.sprite_pickups_organ_biomechheart;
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
