/// <summary>The Succubus's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_SUCCUBUS).</summary>
public class FixturePlayerSwapSuccubus : FixturePlayerSwapBase
{
	public FixturePlayerSwapSuccubus( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_SUCCUBUS, UNLOCK.PLAYER_SUCCUBUS ) {}
}
