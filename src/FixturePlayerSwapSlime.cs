/// <summary>The Slime's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_SLIME).</summary>
public class FixturePlayerSwapSlime : FixturePlayerSwapBase
{
	public FixturePlayerSwapSlime( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_SLIME, UNLOCK.PLAYER_SLIME ) {}
}
