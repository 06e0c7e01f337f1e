/// <summary>The Seeker's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_WOMAN).</summary>
public class FixturePlayerSwapWoman : FixturePlayerSwapBase
{
	public FixturePlayerSwapWoman( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_WOMAN, UNLOCK.NONE ) {}
}
