/// <summary>
/// Resources/Data/Items/equip_grimoire_yellowkingvolume2
/// </summary>
public class ItemDefEquipGrimoireYellowKingVolume2 : ItemDef {

	public ItemDefEquipGrimoireYellowKingVolume2() {
		// Builds the follower beam ability with 6, twice volume 1's argument of 3.
		_addAbil( new AbilityDataPassiveFollowerBeam(6), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_YELLOW_KING_VOLUME_2;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_14;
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
		// Gates this volume behind its own UNLOCK member, while volume 1 leaves unlockRequirement
		// to the base class.
		return UNLOCK.GRIMIORE_YELLOW_KING_VOLUME_2;
	}
}
