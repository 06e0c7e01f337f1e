/// <summary>
/// Supplies CharacterStat with the move-speed stat's fixed values: base 100, max 250, multiplier
/// 0.01 and point value 5.
/// </summary>
public class CharacterStatMoveSpeed : CharacterStat
{
	public CharacterStatMoveSpeed(DataGame pDataGame) : base(pDataGame)
	{
		// EMPTY
	}

	public override CHARACTER_STAT stat() { return CHARACTER_STAT.MOVE_SPEED; }

	public override string name() { return "inv_stat_movespeed"; }

	/// <summary>
	/// The custom format rounds to zero decimals, so 112.6 displays as "113%".
	/// </summary>
	public override string format() { return "{0:0}%"; }
	
	protected override float _baseValue() { return 100f; }

    public override float normalizedPointValue() { return 5f; }

	protected override float _effectiveMultiplier() { return 0.01f; }

	protected override float _maxValue() { return 250f; }
}
