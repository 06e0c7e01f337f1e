/// <summary>
/// A brain-slot item whose only effect is AbilityDataPassiveProcFearCommon, constructed with 10. It
/// adds no stats, and it is gated by UNLOCK.ITEMS_PATCH_1_1.
/// </summary>
public class ItemDefOrganBrainProcFearCommon : ItemDef {

	public ItemDefOrganBrainProcFearCommon() {
		_addAbil(new AbilityDataPassiveProcFearCommon(10));
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_PROC_FEAR_COMMON; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_halfpumpkinskull; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_PATCH_1_1; }
}
