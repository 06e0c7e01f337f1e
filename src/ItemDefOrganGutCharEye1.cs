/// <summary>
/// Stomach organ item whose constructor registers +1.5 FIRE_SPEED, +3 BOOST_ICE and the
/// AbilityDataPassivePlayerEmpoweredIce passive; its overrides return a fixed id, sprite, weight 5
/// and unlock requirement.
/// </summary>
public class ItemDefOrganGutCharEye1 : ItemDef
{
	public ItemDefOrganGutCharEye1()
	{
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1.5f);
		_addStat (CHARACTER_STAT.BOOST_ICE, 3f);
		_addAbil (new AbilityDataPassivePlayerEmpoweredIce (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_EYE_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_water;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_EYE_1;
	}
}
