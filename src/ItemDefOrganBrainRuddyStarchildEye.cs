/// <summary>
/// A brain-slot starchild eye that adds damage percent 1 and black-light chance 1, plus
/// AbilityDataPassiveSeeShadowBeings. It is gated by UNLOCK.ITEMS_STARCHILD_EYES, weight() returns
/// 1 and isEye() returns true.
/// </summary>
public class ItemDefOrganBrainRuddyStarchildEye : ItemDef {

	public ItemDefOrganBrainRuddyStarchildEye() {
		_addStat(CHARACTER_STAT.DAMAGE_PERCENT,		1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_CHANCE,	1);

		_addAbil(new AbilityDataPassiveSeeShadowBeings());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_RUDDY_STARCHILD_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_29; }
	public override double weight() { return 1; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_STARCHILD_EYES; }
	public override bool isEye() { return true; }
}
