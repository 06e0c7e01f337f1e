/// <summary>The Priest's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_PRIEST).</summary>
public class FixturePlayerSwapPriest : FixturePlayerSwapBase
{
	public FixturePlayerSwapPriest( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_PRIEST, UNLOCK.PLAYER_PRIEST ) {}
}
