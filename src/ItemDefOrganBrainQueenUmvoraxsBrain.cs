/// <summary>
/// A brain-slot item that adds luck 4 and magic max 1, plus three black-light stats at 2 each: item
/// find, damage and chance. weight() returns 5, and it overrides no unlock requirement.
/// </summary>
public class ItemDefOrganBrainQueenUmvoraxsBrain : ItemDef {

	public ItemDefOrganBrainQueenUmvoraxsBrain() {
		_addStat(CHARACTER_STAT.LUCK,			4);
		_addStat(CHARACTER_STAT.MAGIC_MAX,		1);

		_addStat(CHARACTER_STAT.BLACK_LIGHT_ITEM_FIND,	2);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_DAMAGE,		2);
		_addStat(CHARACTER_STAT.BLACK_LIGHT_CHANCE,		2);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_QUEEN_UMVORAXS_BRAIN; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_40; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	
}
