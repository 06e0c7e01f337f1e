/// <summary>
/// Stomach organ item whose constructor registers +1 LUCK and +1 BLACK_LIGHT_CHANCE; the overrides
/// return a constant id, sprite, weight 10, STOMACH slot and unlock requirement.
/// </summary>
public class ItemDefOrganGutOpticGut : ItemDef
{
	public ItemDefOrganGutOpticGut()
	{
		_addStat (CHARACTER_STAT.LUCK, 1f);
		_addStat (CHARACTER_STAT.BLACK_LIGHT_CHANCE, 1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_GUTS_OPTIC_GUT;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_opticgut;
	}

	public override double weight (){
		return 10;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.STOMACH;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_GUTS_OPTIC_GUT;
	}
}
