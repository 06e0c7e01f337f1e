/// <summary>The Pumpkin's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_PUMPKIN).</summary>
public class FixturePlayerSwapPumpkin : FixturePlayerSwapBase
{
	public FixturePlayerSwapPumpkin( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_PUMPKIN, UNLOCK.PLAYER_PUMPKIN ) {}
}
