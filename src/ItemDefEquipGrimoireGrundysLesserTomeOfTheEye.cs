/// <summary>
/// Resources/Data/Items/equip_grimoire_grundyslesserbookofdeath
/// </summary>
public class ItemDefEquipGrimoireGrundysLesserTomeOfTheEye : ItemDef {

	/// <summary>
	/// Registers one follower fireball ability, built with the argument 1, through the base class's
	/// _addAbil. Wright's greater tome makes the same call with 2 and otherwise matches this item's
	/// weight, slot and follow type.
	/// </summary>
	public ItemDefEquipGrimoireGrundysLesserTomeOfTheEye() {
		_addAbil( new AbilityDataPassiveFollowerFireball(1), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_GRUNDYS_LESSER_TOME_OF_THE_EYE;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_01;
	}

	public override double weight() {
		// The float literal widens to the double return type, so exactly 5 is returned.
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.GRIMOIRE_GRUNDYS_TOME_OF_THE_EYE;
	}
}
