/// <summary>
/// A brain-slot starchild eye that adds fire speed 2 and black-light chance 1, plus
/// AbilityDataPassiveSeeShadowBeings. It is gated by UNLOCK.ITEMS_STARCHILD_EYES, weight() returns
/// 1 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainViridianStarchildEye : ItemDef {

	public ItemDefOrganBrainViridianStarchildEye() {
		_addStat(CHARACTER_STAT.FIRE_SPEED,		2);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_CHANCE, 1);

		_addAbil(new AbilityDataPassiveSeeShadowBeings());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_VIRIDIAN_STARCHILD_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_25; }
	public override double weight() { return 1; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_STARCHILD_EYES; }
	public override bool isEye() { return true; }
}
