/// <summary>
/// A brain-slot item that adds magic max 3 and nothing else. weight() returns 5, and it is gated by
/// its own unlock, UNLOCK.ORGAN_BRAIN_KING_ERMINES_BRAIN.
/// </summary>
public class ItemDefOrganBrainKingErminesBrain : ItemDef {

	public ItemDefOrganBrainKingErminesBrain() {
		_addStat(CHARACTER_STAT.MAGIC_MAX,	3);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_KING_ERMINES_BRAIN; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_41; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_KING_ERMINES_BRAIN; }

}
