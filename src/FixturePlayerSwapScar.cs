/// <summary>The Scar's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_SCAR).</summary>
public class FixturePlayerSwapScar : FixturePlayerSwapBase
{
	public FixturePlayerSwapScar( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_SCAR, UNLOCK.PLAYER_SCAR ) {}
}
