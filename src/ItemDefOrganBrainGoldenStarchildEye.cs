/// <summary>
/// A brain-slot starchild eye that adds damage 2.5, fire boost 1 and black-light chance 1, plus
/// AbilityDataPassiveSeeShadowBeings. It is gated by UNLOCK.ITEMS_STARCHILD_EYES, weight() returns
/// 1 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainGoldenStarchildEye : ItemDef {

	public ItemDefOrganBrainGoldenStarchildEye() {
		_addStat(CHARACTER_STAT.DAMAGE,			2.5f);
		_addStat(CHARACTER_STAT.BOOST_FIRE,		1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_CHANCE,	1);

		_addAbil(new AbilityDataPassiveSeeShadowBeings());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_GOLDEN_STARCHILD_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_28; }
	public override double weight() { return 1; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_STARCHILD_EYES; }
	public override bool isEye() { return true; }
}
