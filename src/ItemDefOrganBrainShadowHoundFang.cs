/// <summary>
/// A brain-slot item that adds fire boost 2 and ice boost 2 and no abilities. weight() returns 5,
/// and it is gated by its own unlock, UNLOCK.ORGAN_BRAIN_SHADOW_HOUND_FANG.
/// </summary>
public class ItemDefOrganBrainShadowHoundFang : ItemDef {

	public ItemDefOrganBrainShadowHoundFang() {
		_addStat(CHARACTER_STAT.BOOST_FIRE,		2);
		_addStat(CHARACTER_STAT.BOOST_ICE,		2);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_SHADOW_HOUND_FANG; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_04; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_SHADOW_HOUND_FANG; }

}
