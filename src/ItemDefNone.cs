/*
 * Defines two item definitions. The first is empty and keeps every base default. The second is a
 * brain-slot organ that adds 1 magic max and 2 magic regen, weighs 5, and requires its own unlock.
 */
using UnityEngine;


public class ItemDefNone : ItemDef{
	public ItemDefNone () {
	}
}

public class ItemDefOrganBrainBrainOfDukeTheris : ItemDef {
	public ItemDefOrganBrainBrainOfDukeTheris () {
		_addStat( CHARACTER_STAT.MAGIC_MAX, 1, false );
		_addStat( CHARACTER_STAT.MAGIC_REGEN, 2, false );
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_BRAIN_OF_DUKE_THERIS; }

	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_42; }

	public override double weight() { return 5; }

	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }

	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_OF_DUKE_THERIS; }
}
