/// <summary>
/// The pillar the generator places on a pillar tile: an invisible entity filed in the COLLISION
/// quads. The tile's own code (blocking or shoot-over pillar) already stops walkers and shots, so
/// the generator's custom data ({ false } for a blocking one) needs nothing more here.
/// </summary>
public class InvisiblePillar : TileEntity
{
	public InvisiblePillar( float pX, float pY ) : base( ENTITY_TYPE.COLLISION, ASSET.NONE, "InvisiblePillar", pX, pY )
	{
		visible = false;
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	public override float timeScale()					{ return 1; }
}
