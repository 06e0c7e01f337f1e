/// <summary>The Starcreep's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_STARCREEP).</summary>
public class FixturePlayerSwapStarcreep : FixturePlayerSwapBase
{
	public FixturePlayerSwapStarcreep( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_STARCREEP, UNLOCK.PLAYER_STARCREEP ) {}
}
