/// <summary>
/// A brain-slot item that grants only the slow fire-style passive and changes no stats. It is
/// unlocked by UNLOCK.ITEMS_PATCH_1_1, and weight() returns 1.
/// </summary>
public class ItemDefOrganBrainFireStyleSlow : ItemDef {

	public ItemDefOrganBrainFireStyleSlow() {
		_addAbil(new AbilityDataPassiveFireStyleSlow());
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_FIRE_STYLE_SLOW; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_aggravatebrain; }
	public override double weight() { return 1; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_PATCH_1_1; }

}
