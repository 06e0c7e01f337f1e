/// <summary>
/// A brain-slot item that adds damage 1 and plague boost 1. weight() returns 10, and it overrides
/// neither the unlock requirement nor the eye flag.
/// </summary>
public class ItemDefOrganBrainFungalFragment : ItemDef {

	public ItemDefOrganBrainFungalFragment() {
		_addStat(CHARACTER_STAT.DAMAGE, 1);
		_addStat(CHARACTER_STAT.BOOST_PLAGUE, 1);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_FUNGAL_FRAGMENT; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_38; }
	public override double weight() { return 10; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	
}
