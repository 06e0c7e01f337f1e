/// <summary>
/// Resources/Data/Items/organ_gut_blinkingspleen
/// </summary>
public class ItemDefOrganGutBlinkingSpleen : ItemDef {

	public ItemDefOrganGutBlinkingSpleen() {
		// This is the item's only stat call, MOVE_SPEED 1. The item has no ability and leaves
		// unlockRequirement to the base class.
		_addStat( CHARACTER_STAT.MOVE_SPEED, 1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_BLINKING_SPLEEN;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_43;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
}
