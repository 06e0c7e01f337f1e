/// <summary>
/// Resources/Data/Items/equip_grimoire_satharenslessermidnightanchor
/// </summary>
public class ItemDefEquipGrimoireSatharensLesserMidnightAnchor : ItemDef {

	public ItemDefEquipGrimoireSatharensLesserMidnightAnchor() {
		// Adds a follower beam ability built with 1 and passes false to _addAbil, as the greater
		// anchor also does.
		_addAbil( new AbilityDataPassiveFollowerBeam(1), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_SATHARENS_LESSER_MIDNIGHT_ANCHOR;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_11;
	}

	public override double weight() {
		return 10f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	/// <summary>
	/// Like the greater anchor, this item orbits the character and leaves unlockRequirement to the
	/// ItemDef base class.
	/// </summary>
	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}	
}
