/// <summary>
/// Resources/Data/Items/equip_grimoire_mephistanensexpandedinfernum
/// </summary>
public class ItemDefEquipGrimoireMephistanensExpandedInfernum : ItemDef {

	/// <summary>
	/// Adds a follower bubble ability built with 2, while the lesser Infernum passes 1 to the same
	/// constructor.
	/// </summary>
	public ItemDefEquipGrimoireMephistanensExpandedInfernum() {
		_addAbil( new AbilityDataPassiveFollowerBubble(2), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMOIRE_MEPHISTANENS_GREATER_INFERNUM;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_04;
	}

	/// <summary>
	/// Returns 3, half the lesser Infernum's weight of 6; the float literal widens to double.
	/// </summary>
	public override double weight() {
		return 3f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.GRIMOIRE_MEPHISTANENS_INFERNUM;
	}
}
