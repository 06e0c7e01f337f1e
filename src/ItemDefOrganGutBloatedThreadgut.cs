/// <summary>
/// Resources/Data/Items/organ_gut_bloatedthreadgut
/// </summary>
public class ItemDefOrganGutBloatedThreadgut : ItemDef {

	public ItemDefOrganGutBloatedThreadgut() {
		// Pairs a positive and a negative amount: 3 for MOVE_SPEED against -1 for FIRE_SPEED.
		_addStat( CHARACTER_STAT.MOVE_SPEED, 3f );
		_addStat( CHARACTER_STAT.FIRE_SPEED, -1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_BLOATED_THREADGUT;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_03;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
}
