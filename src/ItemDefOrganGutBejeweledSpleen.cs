/// <summary>
/// Resources/Data/Items/organ_gut_bejeweledspleen
/// </summary>
public class ItemDefOrganGutBejeweledSpleen : ItemDef {

	public ItemDefOrganGutBejeweledSpleen() {
		// Grants LUCK 2 and FIRE_SPEED 1 through _addStat. With no unlockRequirement override, the
		// ItemDef base version applies.
		_addStat( CHARACTER_STAT.LUCK, 2 );
		_addStat( CHARACTER_STAT.FIRE_SPEED, 1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_BEJEWELED_SPLEEN;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_bejeweledspleen;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
}
