/// <summary>
/// Stomach organ item whose constructor registers +2 MOVE_SPEED and +3 BOOST_PLAGUE, with no
/// ability; the overrides return a constant id, sprite, weight 10, STOMACH slot and unlock
/// requirement.
/// </summary>
public class ItemDefOrganGutUnbornSpider : ItemDef
{
	public ItemDefOrganGutUnbornSpider()
	{
		_addStat (CHARACTER_STAT.MOVE_SPEED, 2f);
		_addStat (CHARACTER_STAT.BOOST_PLAGUE, 3f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_UNBORN_SPIDER;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_unbornspider;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_UNBORN_SPIDER;
	}
}
