/// <summary>
/// Stomach organ item whose constructor registers +1 MAGIC_REGEN and +1 DAMAGE, with no ability;
/// the overrides return a constant id, sprite, weight 10, STOMACH slot and unlock requirement.
/// </summary>
public class ItemDefOrganGutGibberingBladder : ItemDef
{
	public ItemDefOrganGutGibberingBladder()
	{
		_addStat (CHARACTER_STAT.MAGIC_REGEN, 1f);
		_addStat (CHARACTER_STAT.DAMAGE, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_GIBBERING_BLADDER;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_gibberingbladder;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_GIBBERING_BLADDER;
	}
}
