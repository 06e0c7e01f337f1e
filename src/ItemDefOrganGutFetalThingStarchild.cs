/// <summary>
/// Stomach organ item whose constructor registers four +1 stat bonuses, for DAMAGE, FIRE_SPEED,
/// MOVE_SPEED and MAGIC_MAX, with no ability; the overrides return a constant id, sprite, weight 4
/// and unlock requirement.
/// </summary>
public class ItemDefOrganGutFetalThingStarchild : ItemDef
{
	public ItemDefOrganGutFetalThingStarchild()
	{
		_addStat (CHARACTER_STAT.DAMAGE, 1f);
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1f);
		_addStat (CHARACTER_STAT.MOVE_SPEED, 1f);
		_addStat (CHARACTER_STAT.MAGIC_MAX, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_FETAL_THING_STARCHILD;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_fetalthingstarchild;
	}

	public override double weight (){
		return 4;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_FETAL_THING_STARCHILD;
	}
}
