/// <summary>
/// A cosmetic-slot item. Its constructor registers an invincible-enrage active ability built from
/// 1f, 8 and 5, and two passives: snake-like movement and damage on touch. It then adds damage 7.5
/// and move speed 1.
/// </summary>
public class ItemDefCosmeticBrawler : ItemDef {

	public ItemDefCosmeticBrawler() {
		_addAbil(new AbilityDataActiveInvincibleEnrage(1f, 8, 5));
		_addAbil(new AbilityDataPassiveMoveLikeSnake());
		_addAbil(new AbilityDataPassiveDamageOnTouch());
		_addStat(CHARACTER_STAT.DAMAGE,			7.5f);
		_addStat(CHARACTER_STAT.MOVE_SPEED,		1);
	}
	public override ITEM id() { return ITEM.COSMETIC_BRAWLER; }
	public override SPRITE sprite() { return SPRITE.sprite_item_aspectstone_brawler; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.COSMETIC; }
}
