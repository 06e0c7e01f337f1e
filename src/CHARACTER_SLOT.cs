/// <summary>
/// The character slot values that the game names.
/// </summary>
public enum CHARACTER_SLOT
{
	NONE,
	EQUIP_RELIC,
	EQUIP_WEAPON,
	EQUIP_FOLLOWER,
	EQUIP_GRIMOIRE,
	BRAIN,
	HEART,
	STOMACH,
	COSMETIC
}
