/// <summary>
/// Stomach organ item granting +3 BOOST_PLAGUE with weight 5; unlockRequirement is not overridden,
/// so the base ItemDef version is used.
/// </summary>
public class ItemDefOrganGutYellowedEelGuts : ItemDef
{
	public ItemDefOrganGutYellowedEelGuts()
	{
		_addStat (CHARACTER_STAT.BOOST_PLAGUE, 3f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_YELLOWED_EEL_GUTS;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_31;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
}
