/// <summary>The Embalmer's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_EMBALMER).</summary>
public class FixturePlayerSwapEmbalmer : FixturePlayerSwapBase
{
	public FixturePlayerSwapEmbalmer( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_EMBALMER, UNLOCK.PLAYER_EMBALMER ) {}
}
