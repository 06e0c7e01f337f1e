/// <summary>
/// Resources/Data/Items/organ_gut_charbrawler1
/// </summary>
public class ItemDefOrganGutCharBrawler1 : ItemDef {

	public ItemDefOrganGutCharBrawler1() {
		// Registers two abilities and no stats, a damage-on-touch passive and a player boost-punch
		// passive. Both are built with parameterless constructors and passed to _addAbil with
		// false.
		_addAbil( new AbilityDataPassiveDamageOnTouch(), false );
		_addAbil( new AbilityDataPassivePlayerBoostPunch(), false );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_CHAR_BRAWLER_1;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_item_relic_alchemystone_lead;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.ITEMS_CHAR_BRAWLER_1;
	}
}
