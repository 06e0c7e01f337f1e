/// <summary>
/// Stomach organ item granting +2 MOVE_SPEED with weight 10; it does not override
/// unlockRequirement, so the base ItemDef version applies.
/// </summary>
public class ItemDefOrganGutFlagellumGuts : ItemDef
{
	public ItemDefOrganGutFlagellumGuts()
	{
		_addStat (CHARACTER_STAT.MOVE_SPEED, 2f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_FLAGELLUM;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_flagellumgut;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
}
