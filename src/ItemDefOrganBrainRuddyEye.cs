/// <summary>
/// A brain-slot eye that adds only damage percent 1. It overrides no unlock requirement, weight()
/// returns 3 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainRuddyEye : ItemDef {

	public ItemDefOrganBrainRuddyEye() {
		_addStat(CHARACTER_STAT.DAMAGE_PERCENT,		1);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_RUDDY_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_17; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override bool isEye() { return true; }

}
