/// <summary>
/// Stomach organ item whose constructor adds +1 HP_MAX and the
/// AbilityDataPassivePlayerKnockbackOnHolyWord passive through the base helpers; the overrides
/// return a constant id, sprite, weight 5 and unlock requirement.
/// </summary>
public class ItemDefOrganGutCharPriest1 : ItemDef
{
	public ItemDefOrganGutCharPriest1()
	{
		_addStat (CHARACTER_STAT.HP_MAX, 1f);
		_addAbil (new AbilityDataPassivePlayerKnockbackOnHolyWord (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_PRIEST_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_sulphur;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_PRIEST_1;
	}
}
