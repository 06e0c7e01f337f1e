/// <summary>
/// One trap type of a world: its weight in the "trap" pool, the enemy points it costs and the first
/// depth in the world (0 based) where it appears.
/// </summary>
public class FixtureWeight
{
	public FIXTURE_TYPE	fixtureType;
	public int			weight;
	public int			pointValue;
	public int			minLevel;

	public FixtureWeight( FIXTURE_TYPE pType, int pWeight, int pPointValue, int pMinLevel )
	{
		fixtureType = pType;
		weight = pWeight;
		pointValue = pPointValue;
		minLevel = pMinLevel;
	}
}
