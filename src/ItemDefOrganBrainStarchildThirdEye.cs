/// <summary>
/// A brain-slot eye that adds damage 2.5, fire speed 1 and magic max 1, plus
/// AbilityDataPassiveSeeShadowBeings. Unlike the colored starchild eyes, it overrides no unlock
/// requirement, and weight() returns 8.
/// </summary>
public class ItemDefOrganBrainStarchildThirdEye : ItemDef {

	public ItemDefOrganBrainStarchildThirdEye() {
		_addStat(CHARACTER_STAT.DAMAGE,		2.5f);
		_addStat(CHARACTER_STAT.FIRE_SPEED,	1);
		_addStat(CHARACTER_STAT.MAGIC_MAX,	1);

		_addAbil(new AbilityDataPassiveSeeShadowBeings());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_STARCHILD_THIRD_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_starchildcataracteye; }
	public override double weight() { return 8; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override bool isEye() { return true; }
}
