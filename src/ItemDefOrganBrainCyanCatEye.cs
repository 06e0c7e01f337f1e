/// <summary>
/// A brain-slot eye gated by UNLOCK.ITEMS_CAT_EYES. It adds damage percent 1, magic regen 1 and
/// black-light item find 1. isEye() returns true and weight() returns 2.
/// </summary>
public class ItemDefOrganBrainCyanCatEye : ItemDef {

	public ItemDefOrganBrainCyanCatEye() {
		_addStat(CHARACTER_STAT.DAMAGE_PERCENT,	1);
		_addStat(CHARACTER_STAT.MAGIC_REGEN,	1);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND,	1);
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_CYAN_CAT_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_21; }
	public override double weight() { return 2; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ITEMS_CAT_EYES; }
	public override bool isEye() { return true; }

}
