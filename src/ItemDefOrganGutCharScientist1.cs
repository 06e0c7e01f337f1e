/// <summary>
/// Stomach organ item whose constructor registers +1 LUCK, +1 FIRE_SPEED and the
/// AbilityDataPassivePlayerAllPotionsExplode passive; the overrides supply a constant id, sprite,
/// weight 5, STOMACH slot and unlock requirement.
/// </summary>
public class ItemDefOrganGutCharScientist1 : ItemDef
{
	public ItemDefOrganGutCharScientist1()
	{
		_addStat (CHARACTER_STAT.LUCK, 1f);
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1f);
		_addAbil (new AbilityDataPassivePlayerAllPotionsExplode(), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_SCIENTIST_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_gold;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_SCIENTIST_1;
	}
}
