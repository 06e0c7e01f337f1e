/// <summary>
/// A brain-slot cat eye that adds damage 2.5, ice boost 1 and black-light item find 1. It is gated
/// by UNLOCK.ITEMS_CAT_EYES, weight() returns 2 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainRoyalBlueCatEye : ItemDef {

	public ItemDefOrganBrainRoyalBlueCatEye() {
		_addStat(CHARACTER_STAT.DAMAGE,			2.5f);
		_addStat(CHARACTER_STAT.BOOST_ICE,		1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND, 1);
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_ROYAL_BLUE_CAT_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_24; }
	public override double weight() { return 2; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_CAT_EYES; }
	public override bool isEye() { return true; }

}
