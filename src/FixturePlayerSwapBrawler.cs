/// <summary>The Brawler's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_BRAWLER).</summary>
public class FixturePlayerSwapBrawler : FixturePlayerSwapBase
{
	public FixturePlayerSwapBrawler( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_BRAWLER, UNLOCK.PLAYER_BRAWLER ) {}
}
