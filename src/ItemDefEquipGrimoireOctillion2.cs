/// <summary>
/// Resources/Data/Items/equip_grimoire_octillion2
/// </summary>
public class ItemDefEquipGrimoireOctillion2 : ItemDef {

	public ItemDefEquipGrimoireOctillion2() {
		// Builds a follower laser ability with 8, where the first Octillion builds the beam
		// ability with the same argument. The id, sprite and unlock values differ, while weight,
		// slot and follow type match.
		_addAbil( new AbilityDataPassiveFollowerLaser(8), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMOIRE_OCTILLION_2;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_08;
	}

	public override double weight() {
		return 10f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}

	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}	
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.GRIMOIRE_OCTILLION_2;
	}
}
