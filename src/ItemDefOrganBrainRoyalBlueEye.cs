/// <summary>
/// A brain-slot eye that adds only damage 2.5. It overrides no unlock requirement, weight() returns
/// 3 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainRoyalBlueEye : ItemDef {

	public ItemDefOrganBrainRoyalBlueEye() {
		_addStat(CHARACTER_STAT.DAMAGE,		2.5f);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_ROYAL_BLUE_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_18; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override bool isEye() { return true; }

}
