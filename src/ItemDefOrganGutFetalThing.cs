/// <summary>
/// Stomach organ item whose constructor registers five stat bonuses of +2 each, for LUCK,
/// BOOST_ICE, BOOST_FIRE, BOOST_PLAGUE and BOOST_ENTROPY, and no ability; the overrides return a
/// constant id, sprite, weight 5 and unlock requirement.
/// </summary>
public class ItemDefOrganGutFetalThing : ItemDef
{
	public ItemDefOrganGutFetalThing()
	{
		_addStat (CHARACTER_STAT.LUCK, 2f);
		_addStat (CHARACTER_STAT.BOOST_ICE, 2f);
		_addStat (CHARACTER_STAT.BOOST_FIRE, 2f);
		_addStat (CHARACTER_STAT.BOOST_PLAGUE, 2f);
		_addStat (CHARACTER_STAT.BOOST_ENTROPY, 2f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_FETAL_THING;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_37;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_FETAL_THING;
	}
}
