/// <summary>
/// Heart-slot organ item, the one class here whose slot override returns HEART; its constructor
/// registers +1 HP_MAX, +1 MAGIC_REGEN and -1 FIRE_SPEED, and the overrides return a constant id,
/// sprite, weight 8 and unlock requirement.
/// </summary>
public class ItemDefOrganHeartBluebloodHungryHeart : ItemDef
{
	public ItemDefOrganHeartBluebloodHungryHeart()
	{
		_addStat (CHARACTER_STAT.HP_MAX, 1f);
		_addStat (CHARACTER_STAT.MAGIC_REGEN, 1f);
		_addStat (CHARACTER_STAT.FIRE_SPEED, -1f);
	}

	public override ITEM id (){
		return ITEM.ORGAN_HEART_BLUEBLOOD_HUNGRY_HEART;
	}
	public override SPRITE sprite (){
		return SPRITE.sprite_pickups_organ_48;
	}

	public override double weight (){
		return 8;
	}
	public override CHARACTER_SLOT slot (){
		return CHARACTER_SLOT.HEART;
	}
	public override UNLOCK unlockRequirement (){
		return UNLOCK.ORGAN_HEART_BLUE_BLOOD_HUNGRY_HEART;
	}
}
