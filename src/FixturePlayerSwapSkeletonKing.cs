/// <summary>The Skeleton King's stone in the velvet room (FIXTURE_TYPE.PLAYER_SWAP_SKELETON_KING).</summary>
public class FixturePlayerSwapSkeletonKing : FixturePlayerSwapBase
{
	public FixturePlayerSwapSkeletonKing( float pX, float pY ) : base( pX, pY, ITEM.COSMETIC_SKELETON_KING, UNLOCK.PLAYER_SKELETON_KING ) {}
}
