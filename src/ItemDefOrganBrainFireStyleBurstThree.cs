/// <summary>
/// A brain-slot item with no stats whose only effect is the passive triple-burst fire style. It is
/// gated by UNLOCK.ITEMS_PATCH_1_1, and weight() returns 3.
/// </summary>
public class ItemDefOrganBrainFireStyleBurstThree : ItemDef {

	public ItemDefOrganBrainFireStyleBurstThree() {
		_addAbil(new AbilityDataPassiveFireStyleBurstTriple());
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_FIRE_STYLE_BURST_THREE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_brainfromafar; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_PATCH_1_1; }
}
