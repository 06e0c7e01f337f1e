/// <summary>
/// Stomach organ item trading stats: +2 MAGIC_MAX and +1 MAGIC_REGEN against -1 LUCK; weight 5, and
/// unlockRequirement comes from the base ItemDef since it is not overridden.
/// </summary>
public class ItemDefOrganGutSaintAthenabrysGuts : ItemDef
{
	public ItemDefOrganGutSaintAthenabrysGuts()
	{
		_addStat (CHARACTER_STAT.MAGIC_MAX, 2f);
		_addStat (CHARACTER_STAT.MAGIC_REGEN, 1f);
		_addStat (CHARACTER_STAT.LUCK, -1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_SAINT_ATHENABRYS_GUTS;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_09;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
}
