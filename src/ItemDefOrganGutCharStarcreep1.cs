/// <summary>
/// Stomach organ item whose constructor registers +1 FIRE_SPEED, +1 MOVE_SPEED and the
/// AbilityDataPassivePlayerTeleportEntropy passive; the overrides return a constant id, sprite,
/// weight 5, STOMACH slot and unlock requirement.
/// </summary>
public class ItemDefOrganGutCharStarcreep1 : ItemDef
{
	public ItemDefOrganGutCharStarcreep1()
	{
		_addStat (CHARACTER_STAT.FIRE_SPEED, 1f);
		_addStat (CHARACTER_STAT.MOVE_SPEED, 1f);
		_addAbil (new AbilityDataPassivePlayerTeleportEntropy (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_STARCREEP_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_air;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_STARCREEP_1;
	}
}
