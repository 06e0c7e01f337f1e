/// <summary>
/// Resources/Data/Items/equip_grimoire_yellowkingvolume1
/// </summary>
public class ItemDefEquipGrimoireYellowKingVolume1 : ItemDef {

	public ItemDefEquipGrimoireYellowKingVolume1() {
		// Registers a follower beam ability built with 3, while volume 2 builds the same class
		// with 6.
		_addAbil( new AbilityDataPassiveFollowerBeam(3), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_YELLOW_KING_VOLUME_1;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_13;
	}

	public override double weight() {
		return 10f;
	}

	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.EQUIP_GRIMOIRE;
	}
	
	/// <summary>
	/// Because unlockRequirement is not overridden, the ItemDef base version applies to this
	/// volume.
	/// </summary>
	public override FOLLOW_TYPE follow() {
		return FOLLOW_TYPE.ORBIT;
	}
}
