/// <summary>
/// Stomach organ item granting +1 DAMAGE and the AbilityDataPassivePlayerExplosionRangeUp passive,
/// registered in the constructor; the overrides return a constant id, sprite, weight 5 and unlock
/// requirement.
/// </summary>
public class ItemDefOrganGutCharScar1 : ItemDef
{
	public ItemDefOrganGutCharScar1()
	{
		_addStat (CHARACTER_STAT.DAMAGE, 1f);
		_addAbil (new AbilityDataPassivePlayerExplosionRangeUp (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_SCAR_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_iron;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_SCAR_1;
	}
}
