/// <summary>
/// The enemy mods values that the game names.
/// </summary>
public enum ENEMY_MODS
{
	MOD_ELITE,
	MOD_EXTRA_HP
}
