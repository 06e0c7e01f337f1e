/// <summary>
/// A cosmetic-slot item that grants a laser-spin active built from 4, 3, 5, 6 and 10 and a player
/// laser passive. It trades max HP -2 for damage 2 and move speed 5.
/// </summary>
public class ItemDefCosmeticEye : ItemDef {

	public ItemDefCosmeticEye() {
		_addAbil(new AbilityDataActiveLaserSpin(4, 3, 5, 6, 10));
		_addAbil(new AbilityDataPassivePlayerLaser());
		_addStat(CHARACTER_STAT.HP_MAX,		-2);
		_addStat(CHARACTER_STAT.DAMAGE,		2);
		_addStat(CHARACTER_STAT.MOVE_SPEED,	5);
	}
	public override ITEM id() { return ITEM.COSMETIC_EYE; }
	public override SPRITE sprite() { return SPRITE.sprite_item_aspectstone_eye_floating; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }

}
