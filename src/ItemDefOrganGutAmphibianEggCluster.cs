/// <summary>
/// Resources/Data/Items/organ_gut_amphibianeggcluster
/// </summary>
public class ItemDefOrganGutAmphibianEggCluster : ItemDef {

	/// <summary>
	/// Passes 1 for MOVE_SPEED and 1 for FIRE_SPEED through _addStat. The item registers no
	/// ability.
	/// </summary>
	public ItemDefOrganGutAmphibianEggCluster() {
		_addStat( CHARACTER_STAT.MOVE_SPEED, 1 );
		_addStat( CHARACTER_STAT.FIRE_SPEED, 1 );
	}

	public override ITEM id() {
		return ITEM.ORGAN_GUTS_AMPHIBIAN_EGG_CLUSTER;
	}
	
	public override SPRITE sprite() {
		return SPRITE.sprite_pickups_organ_amphibianeggcluster;
	}

	public override double weight() {
		return 10f;
	}

	/// <summary>
	/// Every organ here returns STOMACH instead of EQUIP_GRIMOIRE, and none overrides follow, so
	/// the ItemDef base follow type applies.
	/// </summary>
	public override CHARACTER_SLOT slot() {
		return CHARACTER_SLOT.STOMACH;
	}
	
	public override UNLOCK unlockRequirement() {
		return UNLOCK.ORGAN_GUTS_AMPHIBIAN_EGG_CLUSTER;
	}
}
