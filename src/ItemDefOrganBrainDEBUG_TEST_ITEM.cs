/// <summary>
/// A brain-slot item with id ORGAN_BRAIN_DEBUG_TEST_BRAIN and sprite fpo_pickup. It adds damage 7,
/// fire speed 2, max HP 1 and move speed 2, and it overrides no unlock requirement.
/// </summary>
public class ItemDefOrganBrainDEBUG_TEST_ITEM : ItemDef {

	public ItemDefOrganBrainDEBUG_TEST_ITEM() {
		_addStat(CHARACTER_STAT.DAMAGE,		7);
		_addStat(CHARACTER_STAT.FIRE_SPEED, 2);
		_addStat(CHARACTER_STAT.HP_MAX,		1);
		_addStat(CHARACTER_STAT.MOVE_SPEED, 2);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_DEBUG_TEST_BRAIN; }
	public override SPRITE sprite() { return SPRITE.fpo_pickup; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }

}
