/// <summary>
/// A brain-slot item that adds only magic max 2. weight() returns 10, and it overrides neither the
/// unlock requirement nor the eye flag.
/// </summary>
public class ItemDefOrganBrainSaintVictorsWisdomTooth : ItemDef {

	public ItemDefOrganBrainSaintVictorsWisdomTooth() {
		_addStat(CHARACTER_STAT.MAGIC_MAX,	2);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_SAINT_VICTORS_WISDOM_TOOTH; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_05; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }

}
