/// <summary>
/// Stomach organ item whose constructor registers only stat changes, +1 DAMAGE and +12
/// BOOST_ENTROPY, with no ability; the overrides return a constant id, sprite, weight 5 and unlock
/// requirement.
/// </summary>
public class ItemDefOrganGutCharSeeker1 : ItemDef
{
	public ItemDefOrganGutCharSeeker1()
	{
		_addStat (CHARACTER_STAT.DAMAGE, 1f);
		_addStat (CHARACTER_STAT.BOOST_ENTROPY, 12f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_SEEKER_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_mercury;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_SEEKER_1;
	}
}
