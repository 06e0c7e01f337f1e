using UnityEngine;

/// <summary>
/// Floating eye of world 3. It waits until it sees the player within range, then drifts toward
/// them, unpauses its component attacks and fires a shot every _FIRE_TIME seconds while it has
/// sight. It loses interest when the player gets far away.
/// </summary>
public class EnemyW3Beholder : EnemyBase
{
	private const float _AGGRO_RANGE = 180f;
	private const float _DEAGGRO_RANGE = 320f;
	private const float _MOVE_SPEED = 18f;
	private const float _KEEP_DISTANCE = 90f;

	protected float _FIRE_TIME;
	private float _fireTimer;

	public EnemyW3Beholder( float pX, float pY ) : base( pX, pY )
	{
		_FIRE_TIME = 1.2f;
		_fireTimer = _FIRE_TIME;
		animate( "idle" );
	}

	protected override bool _doFloat				{ get { return true; } }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_FLOAT; }
	protected override int _collisionWidth()		{ return 16; }

	protected override void _updateEnemy( float dt )
	{
		base._updateEnemy( dt );

		bool tSees = _checkTiledLineOfSight( _pos.x, _pos.y, _player.pos );
		if( !_flagAggro )
		{
			_velocity.to( 0, 0, 0 );
			if( tSees && _quickIsPlayerInRange( _AGGRO_RANGE ) )
				_onAggro();
			return;
		}

		if( !_quickIsPlayerInRange( _DEAGGRO_RANGE ) )
		{
			_velocity.to( 0, 0, 0 );
			_onDeaggro();
			return;
		}

		_facePlayer = true;
		if( _quickIsPlayerInRange( _KEEP_DISTANCE ) )
			_velocity.to( 0, 0, 0 );
		else
			_dumbTrackPlayer( dt, _MOVE_SPEED );

		_fireTimer -= dt;
		if( _fireTimer <= 0 && tSees )
		{
			_fireTimer = _FIRE_TIME;
			_fireBulletAtTarget( ConstantsBullet.enemyGreenShort, _player, 0, _targetOffsetY(), TARGET_TYPE.PLAYER );
		}
	}
}
