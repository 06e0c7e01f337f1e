/// <summary>
/// Resources/Data/Items/equip_grimoire_wrightsgreaterysbookofdeath
/// </summary>
public class ItemDefEquipGrimoireWrightsGreaterTomeOfTheEye : ItemDef {

	public ItemDefEquipGrimoireWrightsGreaterTomeOfTheEye() {
		// Adds the follower fireball ability with 2, where Grundy's lesser tome passes 1.
		_addAbil( new AbilityDataPassiveFollowerFireball(2), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_WRIGHTS_GREATER_TOME_OF_THE_EYE;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_02;
	}

	public override double weight() {
		return 5f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}
	
	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}
	
	/// <summary>
	/// Ties unlocking to its own UNLOCK member, while Grundy's tome returns
	/// GRIMOIRE_GRUNDYS_TOME_OF_THE_EYE.
	/// </summary>
	public override UNLOCK unlockRequirement() {
		return UNLOCK.GRIMOIRE_WRIGHTS_GREATER_TOME_OF_THE_EYE;
	}
}
