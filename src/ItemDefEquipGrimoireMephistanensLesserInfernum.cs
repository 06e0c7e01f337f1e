/// <summary>
/// Resources/Data/Items/equip_grimoire_mephistanenslesserinfernum
/// </summary>
public class ItemDefEquipGrimoireMephistanensLesserInfernum : ItemDef {

	/// <summary>
	/// Adds a follower bubble ability built with 1 through _addAbil, passing false as the second
	/// argument as every _addAbil call here does.
	/// </summary>
	public ItemDefEquipGrimoireMephistanensLesserInfernum() {
		_addAbil( new AbilityDataPassiveFollowerBubble(1), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_MEPHISTANENS_LESSER_INFERNUM;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_03;
	}

	public override double weight() {
		return 6f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}
	
	/// <summary>
	/// Uses its own UNLOCK member, separate from the GRIMOIRE_MEPHISTANENS_INFERNUM member that the
	/// expanded Infernum returns.
	/// </summary>
	public override UNLOCK unlockRequirement() {
		return UNLOCK.GRIMOIRE_MEPHISTANENS_LESSER_INFERNUM;
	}
}
