/// <summary>
/// Resources/Data/Items/organ_gut_charembler1
/// </summary>
public class ItemDefOrganGutCharEmbalmer1 : ItemDef {

	public ItemDefOrganGutCharEmbalmer1() {
		// Uses both kinds of bonus: _addStat for FIRE_SPEED 1.5 and BOOST_FIRE 2, then _addAbil
		// for an empowered-fire passive. It is the only item here that calls both methods.
		_addStat( CHARACTER_STAT.FIRE_SPEED, 1.5f );
		_addStat( CHARACTER_STAT.BOOST_FIRE, 2 );
		_addAbil( new AbilityDataPassivePlayerEmpoweredFire(), false );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_CHAR_EMBALMER_1;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_item_relic_alchemystone_fire;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.ITEMS_CHAR_EMBALMER_1;
	}
}
