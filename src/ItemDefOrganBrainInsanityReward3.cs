/// <summary>
/// A brain-slot item unlocked by UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_3. It adds damage 1 and move
/// speed 6 and lowers fire speed by 2. It also grants the same slow fire-style passive that
/// ItemDefOrganBrainFireStyleSlow uses.
/// </summary>
public class ItemDefOrganBrainInsanityReward3 : ItemDef {

	public ItemDefOrganBrainInsanityReward3() {
		_addStat(CHARACTER_STAT.DAMAGE,			1);
		_addStat(CHARACTER_STAT.MOVE_SPEED,		6);
		_addStat(CHARACTER_STAT.FIRE_SPEED,		-2);

		_addAbil(new AbilityDataPassiveFireStyleSlow());
	}

	public override ITEM id() { return ITEM.ORGAN_BRAIN_INSANITY_REWARD_3; }
	public override SPRITE sprite() { return SPRITE.sprite_pickups_organ_ennervatebrain; }
	public override double weight() { return 8; }
	public override UNLOCK unlockRequirement() { return UNLOCK.ORGAN_BRAIN_INSANITY_REWARD_3; }
	public override CHARACTER_SLOT slot() { return CHARACTER_SLOT.BRAIN; }
}
