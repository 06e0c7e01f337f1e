/// <summary>
/// Stomach organ item granting +1 HP_MAX with weight 5; unlockRequirement is not overridden, so the
/// base ItemDef version applies.
/// </summary>
public class ItemDefOrganGutRobustGut : ItemDef
{
	public ItemDefOrganGutRobustGut()
	{
		_addStat (CHARACTER_STAT.HP_MAX, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_ROBUST_GUT;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_02;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
}
