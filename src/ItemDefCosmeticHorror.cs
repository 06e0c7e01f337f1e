/// <summary>
/// A cosmetic-slot item that adds an AOE fire-crash active built from 6, 4 and 1 and a permanent
/// fire-bullets passive. It also adds fire boost 2 and fire speed 1, and weight() returns 10.
/// </summary>
public class ItemDefCosmeticHorror : ItemDef {

	public ItemDefCosmeticHorror() {
		_addAbil(new AbilityDataActiveAOEFireCrash(6, 4, 1));
		_addAbil(new AbilityDataPassivePlayerFireBulletsPerma());
		_addStat(CHARACTER_STAT.BOOST_FIRE,		2);
		_addStat(CHARACTER_STAT.FIRE_SPEED,		1);
	}
	public override ITEM id() { return ITEM.COSMETIC_HORROR; }
	public override SPRITE sprite() { return SPRITE.sprite_item_aspectstone_horror; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }
	
}
