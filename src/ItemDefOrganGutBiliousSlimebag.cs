/// <summary>
/// Resources/Data/Items/organ_gut_biliousslimebag
/// </summary>
public class ItemDefOrganGutBiliousSlimebag : ItemDef {

	public ItemDefOrganGutBiliousSlimebag() {
		// Passes a negative amount, -1, for HP_MAX. The next three calls give DAMAGE 2 and give
		// MOVE_SPEED and FIRE_SPEED 1 each.
		_addStat( CHARACTER_STAT.HP_MAX, -1 );
		_addStat( CHARACTER_STAT.DAMAGE, 2 );
		_addStat( CHARACTER_STAT.MOVE_SPEED, 1 );
		_addStat( CHARACTER_STAT.FIRE_SPEED, 1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_BILIOUS_SLIMEBAG;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_08;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
}
