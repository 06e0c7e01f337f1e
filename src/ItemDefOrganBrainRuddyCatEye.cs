/// <summary>
/// A brain-slot cat eye that adds damage percent 1 and black-light item find 1, with no third stat.
/// It is gated by UNLOCK.ITEMS_CAT_EYES, weight() returns 2 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainRuddyCatEye : ItemDef {

	public ItemDefOrganBrainRuddyCatEye() {
		_addStat(CHARACTER_STAT.DAMAGE_PERCENT,		1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND, 1);
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_RUDDY_CAT_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_23; }
	public override double weight() { return 2; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_CAT_EYES; }
	public override bool isEye() { return true; }

}
