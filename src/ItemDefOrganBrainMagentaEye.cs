/// <summary>
/// A brain-slot eye that adds only fire speed 1. It overrides no unlock requirement, weight()
/// returns 3 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainMagentaEye : ItemDef {

	public ItemDefOrganBrainMagentaEye() {
		_addStat(CHARACTER_STAT.FIRE_SPEED, 1);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_MAGENTA_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_14; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override bool isEye() { return true; }

}
