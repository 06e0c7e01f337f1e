/// <summary>
/// Stomach organ item whose constructor registers +2.5 DAMAGE_PERCENT and +3 BOOST_PLAGUE together
/// with +1 DAMAGE_TAKEN; the overrides return a constant id, sprite, weight 10, STOMACH slot and
/// unlock requirement.
/// </summary>
public class ItemDefOrganGutToxinSpore : ItemDef
{
	public ItemDefOrganGutToxinSpore()
	{
		_addStat (CHARACTER_STAT.DAMAGE_PERCENT, 2.5f);
		_addStat (CHARACTER_STAT.DAMAGE_TAKEN, 1f);
		_addStat (CHARACTER_STAT.BOOST_PLAGUE, 3f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_TOXINSPORE;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_toxinspore;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_TOXIN_SPORE;
	}
}
