/// <summary>
/// Stomach organ item whose constructor registers +2 MOVE_SPEED and the
/// AbilityDataPassivePlayerEmpoweredMortars passive; the overrides return a constant id, sprite,
/// weight 3 and unlock requirement for the STOMACH slot.
/// </summary>
public class ItemDefOrganGutCharSkeletonKing1 : ItemDef
{
	public ItemDefOrganGutCharSkeletonKing1()
	{
		_addStat (CHARACTER_STAT.MOVE_SPEED, 2f);
		_addAbil (new AbilityDataPassivePlayerEmpoweredMortars (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_CHAR_SKELETON_KING_1;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_item_relic_alchemystone_earth;
	}

	public override double weight (){
		return 3;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ITEMS_CHAR_SKELETON_KING_1;
	}
}
