/// <summary>
/// Stomach organ item whose constructor registers +2 LUCK, +1 FIRE_SPEED and +1 BOOST_ICE, with no
/// ability; the overrides return a constant id, sprite, weight 10, STOMACH slot and unlock
/// requirement.
/// </summary>
public class ItemDefOrganGutSlimySkull : ItemDef
{
	public ItemDefOrganGutSlimySkull()
	{
		_addStat (CHARACTER_STAT.LUCK, 2f);
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1f);
		_addStat (CHARACTER_STAT.BOOST_ICE, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_SLIMY_SKULL;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_slimyskull;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_SLIMY_SKULL;
	}
}
