/// <summary>
/// Stomach organ gated by UNLOCK.ITEMS_CHAR_EYE_1; it pairs an ice boost with the EmpoweredIce
/// passive.
/// </summary>
public class ItemDefOrganGutCharEye1 : ItemDef
{
	public ItemDefOrganGutCharEye1()
	{
		// 1.5 is a flat amount, not 150%, because isPercentage is false.
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1.5f, isPercentage : false);
		_addStat (CHARACTER_STAT.BOOST_ICE, 3f, isPercentage : false);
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
