/// <summary>
/// Stomach organ item that adds no stats and only the AbilityDataPassivePlayerPlagueVirulent
/// passive; the overrides return a constant id, sprite, weight 5, STOMACH slot and unlock
/// requirement.
/// </summary>
public class ItemDefOrganGutVirulentPlague : ItemDef
{
	public ItemDefOrganGutVirulentPlague()
	{
		_addAbil (new AbilityDataPassivePlayerPlagueVirulent (), false);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_VIRULENT_PLAGUE;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_toxicgut;
	}

	public override double weight (){
		return 5;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_VIRULENT_PLAGUE;
	}
}
