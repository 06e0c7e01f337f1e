/// <summary>
/// A cosmetic-slot item. Its constructor adds magic max 3, magic regen 1 and move speed 1, plus an
/// AbilityDataActiveHeal built from 1, 8 and 14. weight() returns 5.
/// </summary>
public class ItemDefCosmeticBlueDemonAspectStone : ItemDef {

	public ItemDefCosmeticBlueDemonAspectStone() {
		_addStat(CHARACTER_STAT.MAGIC_MAX,		3);
		_addStat(CHARACTER_STAT.MAGIC_REGEN,	1);
		_addStat(CHARACTER_STAT.MOVE_SPEED,		1);
		_addAbil(new AbilityDataActiveHeal(1, 8, 14));
	}
	public override ITEM id() { return ITEM.COSMETIC_BLUE_DEMON_ASPECT_STONE; }
	public override SPRITE sprite() { return SPRITE.sprite_item_aspectstone_demon_blue; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
