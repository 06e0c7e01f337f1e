/// <summary>
/// A brain-slot eye gated by UNLOCK.ITEMS_STARCHILD_EYES. It adds damage percent 1, magic regen 2
/// and black-light chance 1, and grants AbilityDataPassiveSeeShadowBeings. isEye() returns true and
/// weight() returns 1.
/// </summary>
public class ItemDefOrganBrainCyanStarchildEye : ItemDef {

	public ItemDefOrganBrainCyanStarchildEye() {
		_addStat(CHARACTER_STAT.DAMAGE_PERCENT,	1);
		_addStat(CHARACTER_STAT.MAGIC_REGEN, 2);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_CHANCE,	1);

		_addAbil(new AbilityDataPassiveSeeShadowBeings());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_CYAN_STARCHILD_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_27; }
	public override double weight() { return 1; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_STARCHILD_EYES; }
	public override bool isEye() { return true; }
}
