/// <summary>
/// Stomach organ that adds +2 DAMAGE_PERCENT and +1 max HP, plus the FireStyleShotgun passive.
/// </summary>
public class ItemDefOrganGutInsanityReward2 : ItemDef
{
	public ItemDefOrganGutInsanityReward2()
	{
		_addStat (CHARACTER_STAT.DAMAGE_PERCENT, 2f);
		_addStat (CHARACTER_STAT.HP_MAX, 1f);
		_addAbil (new AbilityDataPassiveFireStyleShotgun (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_INSANITY_REWARD_2;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_biomechgut;
	}

	public override double weight (){
		return 8;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_INSANITY_REWARD_2;
	}
}
