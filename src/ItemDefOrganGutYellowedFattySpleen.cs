/// <summary>
/// Stomach organ item trading +4 DAMAGE for -2 MOVE_SPEED, with weight 6; unlockRequirement is not
/// overridden, so the base ItemDef version applies.
/// </summary>
public class ItemDefOrganGutYellowedFattySpleen : ItemDef
{
	public ItemDefOrganGutYellowedFattySpleen()
	{
		_addStat (CHARACTER_STAT.DAMAGE, 4f);
		_addStat (CHARACTER_STAT.MOVE_SPEED, -2f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_YELLOWED_FATTY_SPLEEN;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_10;
	}

	public override double weight (){
		return 6;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
}
