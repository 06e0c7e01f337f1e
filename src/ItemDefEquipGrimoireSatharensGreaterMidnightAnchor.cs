/// <summary>
/// Resources/Data/Items/equip_grimoire_satharensgreatermidnightanchor
/// </summary>
public class ItemDefEquipGrimoireSatharensGreaterMidnightAnchor : ItemDef {

	public ItemDefEquipGrimoireSatharensGreaterMidnightAnchor() {
		// Adds a follower beam ability built with 2, one more than the lesser anchor passes.
		_addAbil( new AbilityDataPassiveFollowerBeam(2), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMOIRE_SATHARENS_GREATER_MIDNIGHT_ANCHOR;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_12;
	}

	public override double weight() {
		return 10f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	/// <summary>
	/// This is the last override, because unlockRequirement is not overridden and the ItemDef base
	/// version applies to this item.
	/// </summary>
	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}	
}
