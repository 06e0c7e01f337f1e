/// <summary>
/// Defines a grimoire whose constructor registers a follower flame-thrower ability built with 3,
/// where the Minor variant passes 1. Every override returns a fixed constant, so all instances
/// report the same slot, sprite, weight, orbit following and unlock member.
/// </summary>
public class ItemDefEquipGrimoireHelixInvectusMajor : ItemDef {

	public ItemDefEquipGrimoireHelixInvectusMajor() {
		_addAbil(new AbilityDataPassiveFollowerFlameThrower(3), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMOIRE_HELIX_INVECTUS_MAJOR;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_books_big_10;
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
		return UNLOCK.GRIMOIRE_HELIX_INVECTUS_MAJOR;
	}
}
