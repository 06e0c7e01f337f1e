/// <summary>
/// Resources/Data/Items/organ_gut_brutalgugstomach
/// </summary>
public class ItemDefOrganGutBrutalGugStomach : ItemDef {

	public ItemDefOrganGutBrutalGugStomach() {
		// Passes a fractional 2.5 for DAMAGE and 1 for DAMAGE_PERCENT. These are two separate
		// CHARACTER_STAT members, and each one needs its own call.
		_addStat( CHARACTER_STAT.DAMAGE, 2.5f );
		_addStat( CHARACTER_STAT.DAMAGE_PERCENT, 1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_BRUTAL_GUG_STOMACH;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_brutalgugstomach;
	}

	public override double weight() {
		return 10f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.ORGAN_GUTS_BRUTAL_GUG_STOMACH;
	}
}
