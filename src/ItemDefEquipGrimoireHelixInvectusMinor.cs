/// <summary>
/// Defines the lesser Helix grimoire: the constructor adds a follower flame-thrower ability built
/// with 1, and the overrides return constants. Because unlockRequirement is not overridden, the
/// ItemDef base version applies.
/// </summary>
public class ItemDefEquipGrimoireHelixInvectusMinor : ItemDef {

	public ItemDefEquipGrimoireHelixInvectusMinor() {
		_addAbil(new AbilityDataPassiveFollowerFlameThrower(1), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_HELIX_INVECTUS_MINOR;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_09;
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
}
