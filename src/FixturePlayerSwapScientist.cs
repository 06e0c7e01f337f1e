/// <summary>The Scientist's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_SCIENTIST).</summary>
public class FixturePlayerSwapScientist : FixturePlayerSwapBase
{
	public FixturePlayerSwapScientist( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_SCIENTIST, UNLOCK.PLAYER_SCIENTIST ) {}
}
