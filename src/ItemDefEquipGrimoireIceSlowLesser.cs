/// <summary>
/// Defines a grimoire that adds a follower ice-slow ability built with 3 and returns fixed values
/// for id, sprite, weight, slot and orbit following. Unlocking is tied to the ITEMS_PATCH_1_1
/// member.
/// </summary>
public class ItemDefEquipGrimoireIceSlowLesser : ItemDef {

	public ItemDefEquipGrimoireIceSlowLesser() {
		_addAbil( new AbilityDataPassiveFollowerIceSlow(3), false );
	}

	public override ITEM id() {
		return ITEM.EQUIP_GRIMIORE_ICE_SLOW_LESSER;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_grimoires_ice1_float;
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
		return UNLOCK.ITEMS_PATCH_1_1;
	}
}
