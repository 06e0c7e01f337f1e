/// <summary>
/// Clears the enemy bullets within its radius the frame it runs (EVENT.NULL_PROJECTILES), then
/// removes itself.
/// </summary>
public class BulletNullifier : TileEntity
{
	private float _radius;

	public BulletNullifier( float pX, float pY, float pRadius ) : base( ENTITY_TYPE.NON_TRACKED, ASSET.NONE, "BulletNullifier", pX, pY )
	{
		_radius = pRadius;
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	public override float timeScale()					{ return 1; }

	protected override void _update( float dt )
	{
		Bullet.nullifyInRange( _pos.x, _pos.y, _radius, TARGET_TYPE.PLAYER );
		doDelete = true;
	}
}
