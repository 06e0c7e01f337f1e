/// <summary>
/// An enemy's bestiary entry. Its description shows in two parts: the first from
/// killDetailThreshold1 kills, the second from killDetailThreshold2 (a negative threshold never
/// hides its part). Hidden entries stay out of the bestiary and its counts.
/// </summary>
public class BestiaryData
{
	public ENEMY_TYPE	type;
	public ANIM			anim;
	public int			killDetailThreshold1;
	public int			killDetailThreshold2;
	public bool			canBeElite;
	public bool			hidden;
	public float		scale;
	public bool			isBoss;

	public BestiaryData( ENEMY_TYPE pType, ANIM pAnim, int pKillDetailThreshold1, int pKillDetailThreshold2, bool pCanBeElite, bool pHidden = false, float pScale = 2f, bool pIsBoss = false )
	{
		type = pType;
		anim = pAnim;
		killDetailThreshold1 = pKillDetailThreshold1;
		killDetailThreshold2 = pKillDetailThreshold2;
		canBeElite = pCanBeElite;
		hidden = pHidden;
		scale = pScale;
		isBoss = pIsBoss;
	}
}
