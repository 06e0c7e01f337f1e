/// <summary>
/// A brain-slot cat eye that extends the magenta eye's fire speed 1 with plague boost 1 and
/// black-light item find 1. It is gated by UNLOCK.ITEMS_CAT_EYES, weight() returns 2 and isEye()
/// returns true.
/// </summary>
public class ItemDefOrganBrainMagentaCatEye : ItemDef {

	public ItemDefOrganBrainMagentaCatEye() {
		_addStat(CHARACTER_STAT.FIRE_SPEED,			1);
		_addStat(CHARACTER_STAT.BOOST_PLAGUE,		1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND, 1);
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_MAGENTA_CAT_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_20; }
	public override double weight() { return 2; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_CAT_EYES; }
	public override bool isEye() { return true; }

}
