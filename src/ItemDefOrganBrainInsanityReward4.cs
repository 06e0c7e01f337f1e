/// <summary>
/// A brain-slot item with no stats whose only effect is AbilityDataPassiveSlowmoOnDamage. It is
/// unlocked by UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_4, and weight() returns 5.
/// </summary>
public class ItemDefOrganBrainInsanityReward4 : ItemDef {

	public ItemDefOrganBrainInsanityReward4() {
		_addAbil(new AbilityDataPassiveSlowmoOnDamage());
	}
	public override ITEM id() { return ITEM.ORGAN_BRAIN_INSANITY_REWARD_4; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_brainfrombeyond; }
	public override double weight() { return 5; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_4; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }

}
