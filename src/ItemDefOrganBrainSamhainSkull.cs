/// <summary>
/// A brain-slot item with no stats whose only effect is AbilityDataPassiveFearCausesEntropy. It is
/// gated by UNLOCK.ITEMS_SAMHAIN, and weight() returns 5.
/// </summary>
public class ItemDefOrganBrainSamhainSkull : ItemDef {

	public ItemDefOrganBrainSamhainSkull() {
		_addAbil(new AbilityDataPassiveFearCausesEntropy());
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_SAMHAIN_SKULL; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_samhainskull; }
	public override double weight() { return 5; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_SAMHAIN; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
}
