/// <summary>
/// A brain-slot item that trades fire speed -1 for magic regen 4 and adds no abilities. weight()
/// returns 5, and it requires its own unlock, UNLOCK.ORGAN_BRAIN_OTHELLOS_SKULL.
/// </summary>
public class ItemDefOrganBrainOthellosSkull : ItemDef {

	public ItemDefOrganBrainOthellosSkull() {
		_addStat(CHARACTER_STAT.MAGIC_REGEN,	4);
		_addStat(CHARACTER_STAT.FIRE_SPEED,		-1);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_OTHELLOS_SKULL; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_45; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_OTHELLOS_SKULL; }

}
