/// <summary>
/// A cosmetic-slot item that pairs a super-curse active built from 10, 3, 5 and 6 with the
/// low-health power-up and player mortar passives. Its penalties are move speed -5 and fire speed
/// -6, and weight() returns 10.
/// </summary>
public class ItemDefCosmeticEmbalmer : ItemDef {

	public ItemDefCosmeticEmbalmer() {
		_addAbil(new AbilityDataActiveCurseSuper(10, 3, 5, 6));
		_addAbil(new AbilityDataPassiveLowHealthPowerUp());
		_addAbil(new AbilityDataPassivePlayerMortar());

		_addStat(CHARACTER_STAT.MOVE_SPEED,	-5);
		_addStat(CHARACTER_STAT.FIRE_SPEED,	-6);
	}
	public override ITEM id() { return ITEM.COSMETIC_EMBALMER; }
	public override SPRITE sprite() { return SPRITE.sprite_item_aspectstone_embalmer; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }
}
