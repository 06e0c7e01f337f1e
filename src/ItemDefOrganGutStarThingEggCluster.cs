/// <summary>
/// Stomach organ item whose constructor registers three +1 bonuses, for FIRE_SPEED, MOVE_SPEED and
/// MAGIC_REGEN, with no ability; the overrides return a constant id, sprite, weight 5, STOMACH slot
/// and unlock requirement.
/// </summary>
public class ItemDefOrganGutStarThingEggCluster : ItemDef
{
	public ItemDefOrganGutStarThingEggCluster()
	{
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1f);
		_addStat (CHARACTER_STAT.MOVE_SPEED, 1f);
		_addStat (CHARACTER_STAT.MAGIC_REGEN, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_STAR_THING_EGG_CLUSTER;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_33;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_STAR_THING_EGG_CLUSTER;
	}
}
