/// <summary>
/// A brain-slot eye whose only stat is laser boost 3. It overrides no unlock requirement, weight()
/// returns 3 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainLaserEye : ItemDef {

	public ItemDefOrganBrainLaserEye() {
		_addStat(CHARACTER_STAT.BOOST_LASER,	3);
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_LASER_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_observereye; }
	public override double weight() { return 3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override bool isEye() { return true; }

}
