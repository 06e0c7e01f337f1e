using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled beam from its source (plus an offset) that turns toward its target or set angle at the
/// prop's rotRate and grows at its zapRate up to maxLen or the first wall. Each frame it damages
/// what the targets side has along the beam, each thing at most once a tick; a beam that isn't a
/// penetrator stops at the first one.
/// The live lasers decide laserState, which World plays the laser loop by.
/// </summary>
public class Laser : TileEntity, ICacheableElement
{
	private const float _TICK_TIME = 0.25f;
	private const float _MAX_LENGTH = 1000f;
	private const float _WALL_STEP = 8f;

	private static readonly List<Laser> _live = new List<Laser>();

	private CacheReturn<ICacheableElement> _returnFunction;

	private TileEntity _source;
	private TileEntity _target;
	private WMPoint _pointTarget;
	private LaserProp _prop;
	private TARGET_TYPE _targets;
	private float _damageOverride;
	private float _damageMod;
	private bool _accelerating;

	private float _offsetBeamX;
	private float _offsetBeamY;
	private float _angle;
	private float _wantedAngle;
	private float _length;
	private float _time;
	private Dictionary<TileEntity, float> _hitTimers;

	public Laser() : base( ENTITY_TYPE.NON_TRACKED, ASSET.Bullets )
	{
		_hitTimers = new Dictionary<TileEntity, float>();
	}

	public void setReturnFunction( CacheReturn<ICacheableElement> pReturnFunction )
	{
		_returnFunction = pReturnFunction;
	}

	/// <summary>Pooled: the laser goes back to its cache instead of being destroyed.</summary>
	public override void dispose()
	{
		_live.Remove( this );
		_source = null;
		_target = null;
		_pointTarget = null;
		_prop = null;
		_hitTimers.Clear();
		_root.SetActive( false );
		_returnFunction( this );
	}

	/// <summary>A null target aims at angle 0 until setAngle or setTarget is called.</summary>
	public Laser init( TileEntity pSource, TileEntity pTarget, TARGET_TYPE pTargets, float pDamageOverride, float pDamageMod, LaserProp pProp, bool pManaRegen, bool pAccelerating )
	{
		doDelete = false;
		_root.SetActive( true );
		visible = true;

		_source = pSource;
		_target = pTarget;
		_pointTarget = null;
		_targets = pTargets;
		_damageOverride = pDamageOverride;
		_damageMod = pDamageMod;
		_prop = pProp;
		_accelerating = pAccelerating;

		_offsetBeamX = 0;
		_offsetBeamY = 0;
		_length = 0;
		_time = 0;
		_hitTimers.Clear();
		_angle = _wantedAngle = pTarget != null ? WMMath.angleBetweenPoints( pTarget.pos, pSource.pos ) : 0;

		_pos.to( pSource.pos.x, pSource.pos.y, 0 );
		animate( pProp.animBeam );

		_live.Add( this );
		return this;
	}

	// =========================================================
	//
	// STATIC STATE
	//
	// =========================================================

	/// <summary>The loudest beam alive: the player's biggest, else any enemy's, else none.</summary>
	public static LASER_STATE laserState
	{
		get
		{
			LASER_STATE tState = LASER_STATE.NONE;
			foreach( Laser tLaser in _live )
			{
				if( tLaser.doDelete ) continue;
				if( tLaser._targets == TARGET_TYPE.ENEMY )
				{
					LASER_STATE tPlayerState = tLaser._prop.big >= 2 ? LASER_STATE.PLAYER_LASER_HUGE : tLaser._prop.big == 1 ? LASER_STATE.PLAYER_LASER_BIG : LASER_STATE.PLAYER_LASER_SMALL;
					if( tState == LASER_STATE.NONE || tState == LASER_STATE.ENEMY_LASER || tPlayerState > tState )
						tState = tPlayerState;
				}
				else if( tState == LASER_STATE.NONE )
					tState = LASER_STATE.ENEMY_LASER;
			}
			return tState;
		}
	}

	/// <summary>Forgets every laser; a new world starts with none.</summary>
	public static void resetLasers()
	{
		_live.Clear();
	}

	// =========================================================
	//
	// CONTROL
	//
	// =========================================================

	public float angle		{ get { return _angle; } }

	public void setOffset( float pX, float pY )
	{
		_offsetBeamX = pX;
		_offsetBeamY = pY;
	}

	/// <summary>Follows pTarget from now on; null keeps the current aim.</summary>
	public void setTarget( TileEntity pTarget )
	{
		if( pTarget == null ) return;
		_target = pTarget;
		_pointTarget = null;
	}

	/// <summary>Aims at pTarget when given, else at pAngle; the beam stops following its entity.</summary>
	public void setAngle( WMPoint pTarget, float pAngle )
	{
		_target = null;
		_pointTarget = pTarget;
		if( pTarget == null ) _wantedAngle = pAngle;
	}

	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }

	public override float timeScale()
	{
		return _targets == TARGET_TYPE.PLAYER ? ConstantsPlayer.instance.gameData.enemyTimeScale : 1;
	}

	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	protected override void _update( float dt )
	{
		if( _source == null || _source.doDelete )
		{
			doDelete = true;
			return;
		}
		_time += dt;

		_pos.to( _source.pos.x + _offsetBeamX, _source.pos.y, 0 );
		offsetY = _offsetBeamY;

		if( _target != null && !_target.doDelete )
			_wantedAngle = WMMath.angleBetweenPoints( _target.pos, _pos );
		else if( _pointTarget != null )
			_wantedAngle = WMMath.angleBetweenPoints( _pointTarget, _pos );

		// A negative turn rate snaps to the wanted angle; an accelerating beam turns faster with time.
		float tTurn = _prop.rotRate * dt * ( _accelerating ? 1 + _time : 1 );
		if( _prop.rotRate < 0 )
			_angle = _wantedAngle;
		else
			_angle += Mathf.Clamp( WMMath.differenceBetweenAngles( _angle, _wantedAngle ), -tTurn, tTurn );

		float tMax = _prop.maxLen > 0 ? _prop.maxLen : _MAX_LENGTH;
		_length = Mathf.Min( _length + _prop.zapRate * dt, tMax );
		_length = _lengthToWall( _length );

		foreach( TileEntity tEntity in new List<TileEntity>( _hitTimers.Keys ) )
		{
			_hitTimers[tEntity] -= dt;
			if( _hitTimers[tEntity] <= 0 ) _hitTimers.Remove( tEntity );
		}
		_damageAlongBeam();

		rotationZ = _angle;
		scaleX = _length / 32f;
	}

	private float _lengthToWall( float pLength )
	{
		if( _collisionMap == null ) return pLength;
		float tCos = Mathf.Cos( _angle * Mathf.Deg2Rad );
		float tSin = Mathf.Sin( _angle * Mathf.Deg2Rad );
		for( float d = 0; d < pLength; d += _WALL_STEP )
		{
			if( _collisionMap.blocksShots( _pos.x + tCos * d, _pos.y + tSin * d ) )
				return d;
		}
		return pLength;
	}

	/// <summary>
	/// Finds everything of the targets side within the prop's radius of the beam, nearest first; a
	/// beam that isn't a penetrator stops at the first one and is shortened to it. Those not hit in
	/// the last tick take the damage.
	/// </summary>
	private void _damageAlongBeam()
	{
		List<TileEntity> tHits = new List<TileEntity>();
		List<float> tDists = new List<float>();

		if( _targets == TARGET_TYPE.PLAYER )
		{
			if( _player != null && !_player.isDead() && _player.targetable )
				_testEntity( _player, _player.hitRadius(), tHits, tDists );
		}
		else if( _targets == TARGET_TYPE.ENEMY && _quadManager != null )
		{
			float tCos = Mathf.Cos( _angle * Mathf.Deg2Rad );
			float tSin = Mathf.Sin( _angle * Mathf.Deg2Rad );
			foreach( WorldQuad tQuad in _quadManager.getQuadsInRange( _pos.x + tCos * _length * 0.5f, _pos.y + tSin * _length * 0.5f, _length * 0.5f + 64 ) )
			{
				foreach( TileEntity tEntity in tQuad.getEntityForType( ENTITY_TYPE.ENEMY ) )
				{
					if( tEntity == null || tEntity.doDelete || !tEntity.targetable || tHits.Contains( tEntity ) ) continue;
					_testEntity( tEntity, tEntity.radius(), tHits, tDists );
				}
			}
		}

		// The player's health is whole pips, so a beam on the player costs at least one.
		float tDamage = _damageOverride >= 0 ? _damageOverride : _prop.damage * _damageMod;
		if( _targets == TARGET_TYPE.PLAYER ) tDamage = Mathf.Max( 1, tDamage );
		while( tHits.Count > 0 )
		{
			int tNearest = 0;
			for( int i = 1; i < tDists.Count; ++i )
			{
				if( tDists[i] < tDists[tNearest] ) tNearest = i;
			}
			// Enemies take the beam without the hit stagger; the player takes it as any hit.
			if( !_hitTimers.ContainsKey( tHits[tNearest] ) )
			{
				_hitTimers[tHits[tNearest]] = _TICK_TIME;
				tHits[tNearest].takeInteraction( InteractionPacket.pass( _targets == TARGET_TYPE.PLAYER ? INTERACTION.DAMAGE : INTERACTION.DAMAGE_NO_IMPACT, "dmg", tDamage, "angle", _angle ) );
				if( _prop.particleEnd != PARTICLE_TYPE.NONE )
					ConstantsEvent.instance.spawnParticle( null, _prop.particleEnd, _angle, 1, tHits[tNearest].pos.x, tHits[tNearest].pos.y, 0, offsetY );
			}
			if( !_prop.penetrator )
			{
				_length = tDists[tNearest];
				return;
			}
			tHits.RemoveAt( tNearest );
			tDists.RemoveAt( tNearest );
		}
	}

	private void _testEntity( TileEntity pEntity, float pRadius, List<TileEntity> pHits, List<float> pDists )
	{
		float tCos = Mathf.Cos( _angle * Mathf.Deg2Rad );
		float tSin = Mathf.Sin( _angle * Mathf.Deg2Rad );
		float tDx = pEntity.pos.x - _pos.x;
		float tDy = pEntity.pos.y - _pos.y;
		float tAlong = tDx * tCos + tDy * tSin;
		if( tAlong < 0 || tAlong > _length ) return;
		float tAcross = Mathf.Abs( -tDx * tSin + tDy * tCos );
		if( tAcross > _prop.radius + pRadius ) return;
		pHits.Add( pEntity );
		pDists.Add( tAlong );
	}
}
