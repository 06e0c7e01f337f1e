/// <summary>
/// Resources/Data/Items/equip_grimoire_octillion
/// </summary>
public class ItemDefEquipGrimoireOctillion : ItemDef {

	public ItemDefEquipGrimoireOctillion() {
		// Registers a follower beam ability built with 8. The Satharen anchors and the Yellow King
		// volumes build the same class with 1, 2, 3 and 6.
		_addAbil( new AbilityDataPassiveFollowerBeam(8), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_OCTILLION;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_07;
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
		return UNLOCK.GRIMOIRE_OCTILLION;
	}
}
