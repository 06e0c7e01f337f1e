/// <summary>
/// A brain-slot item that trades move speed -2 for damage 5. It requires its own unlock,
/// UNLOCK.ORGAN_BRAIN_GEMULKES_FANG, and weight() returns 5.
/// </summary>
public class ItemDefOrganBrainGemulkesFang : ItemDef {

	public ItemDefOrganBrainGemulkesFang() {
		_addStat(CHARACTER_STAT.DAMAGE,		5);
		_addStat(CHARACTER_STAT.MOVE_SPEED,	-2);
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_GEMULKES_FANG; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_06; }
	public override double weight() { return 5; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_GEMULKES_FANG; }

}
