/// <summary>
/// A fixed thing of the level (exit, chest...) placed by the generator at (pX, pY). It doesn't
/// move or block; each frame it tells _onPlayerInRange whether the player stands within
/// _interactRange.
/// </summary>
public class FixtureBase : TileEntity
{
	private bool _playerInRange;

	public FixtureBase( float pX, float pY, ASSET pAsset = ASSET.Fixtures ) : base( ENTITY_TYPE.NON_TRACKED, pAsset, string.Empty, pX, pY )
	{
		_playerInRange = false;
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }
	public override float timeScale()					{ return 1; }

	protected virtual float _interactRange				{ get { return 24f; } }

	protected override void _update( float dt )
	{
		base._update( dt );

		bool tInRange = _player != null && !_player.isDead() && _quickIsPlayerInRange( _interactRange );
		if( tInRange != _playerInRange )
		{
			_playerInRange = tInRange;
			_onPlayerInRange( tInRange );
		}
	}

	/// <summary>The player came within range (true) or left it (false).</summary>
	protected virtual void _onPlayerInRange( bool pInRange ) {}
}
