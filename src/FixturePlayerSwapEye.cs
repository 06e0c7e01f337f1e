/// <summary>The Eye's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_EYE).</summary>
public class FixturePlayerSwapEye : FixturePlayerSwapBase
{
	public FixturePlayerSwapEye( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_EYE, UNLOCK.PLAYER_EYE ) {}
}
