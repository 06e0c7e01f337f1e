/*
 * Pooled projectiles that fly, hit and die from a BulletProp's rules. init resets every per-shot
 * field and adds the bullet to a static live list. After any delay, _update steers, lets the base
 * update move it, runs the triggers, then checks walls, hits and lifetime. _die switches it to
 * DIE, where it stands still until the death animation ends or the death timer runs out and
 * doDelete is set. dispose takes it off the live list and returns it through the function from
 * setReturnFunction, which must be set before the first dispose.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled projectile. init takes its look and rules from a BulletProp and its shot from a
/// BulletInfo: it flies by its velocity (seeking, lobbed or tethered as the prop says), dies on
/// walls and at the end of its lifetime, and hits the side the info targets, dealing its damage
/// and statuses through takeInteraction. Penetration lets it pass through that many hits.
/// </summary>
public class Bullet : TileEntity, ICacheableElement
{
	/// <summary>
	/// Fallback: a dying bullet is deleted after this many seconds even if its death animation
	/// never reports an end.
	/// </summary>
	private const float _DEATH_TIME_MAX = 1f;

	/// <summary>
	/// Shared by all bullets: init adds, dispose removes, and nullifyInRange searches it.
	/// </summary>
	private static readonly List<Bullet> _live = new List<Bullet>();

	private CacheReturn<ICacheableElement> _returnFunction;

	private BulletProp _prop;
	private BulletInfo _info;
	private BULLET_STATE _state;
	/// <summary>
	/// Entity to seconds left before it may be hit again; positive infinity keeps it out for the
	/// rest of the shot, and _touches skips every key.
	/// </summary>
	private Dictionary<TileEntity, float> _hitTimers;
	/// <summary>
	/// Reused scratch list, so expired keys are removed after the walk over the timers rather than
	/// during it.
	/// </summary>
	private List<TileEntity> _hitExpired;
	/// <summary>
	/// Spawn point after the spawnDistance offset; the tether anchor when the source is not used.
	/// </summary>
	private WMPoint _origin;
	private WMPoint _pointTarget;

	private float _angle;
	private float _speed;
	private float _lifetime;
	private float _lifetimeMax;
	private float _delay;
	private float _time;
	private float _deathTimer;
	private float _trailTimer;
	private float _distanceTravelled;
	private float _distanceGap;
	/// <summary>
	/// Spawns since the last gap; reaching distanceSpawnCountBeforeGap adds distanceGapLength to
	/// the next threshold.
	/// </summary>
	private int _distanceSpawns;
	private float _timedTimer;
	private int _timedSpawns;
	/// <summary>
	/// Orbit radius and angle, used only by tethered bullets in _steer.
	/// </summary>
	private float _tetherDistance;
	private float _tetherAngle;
	private int _penetrateRemaining;

	public Bullet() : base( ENTITY_TYPE.NON_TRACKED, ASSET.Bullets )
	{
		_hitTimers = new Dictionary<TileEntity, float>();
		_hitExpired = new List<TileEntity>();
		_origin = new WMPoint( 0, 0, 0 );
		_state = BULLET_STATE.IDLE;
	}

	public void setReturnFunction( CacheReturn<ICacheableElement> pReturnFunction )
	{
		_returnFunction = pReturnFunction;
	}

	/// <summary>Pooled: the bullet goes back to its cache instead of being destroyed.</summary>
	public override void dispose()
	{
		_live.Remove( this );
		_prop = null;
		_hitTimers.Clear();
		_pointTarget = null;
		if( _shadow != null )
		{
			_shadow.doDelete = true;
			_shadow = null;
		}
		_root.SetActive( false );
		// The bullet goes back to the cache inactive; a null return function throws here.
		_returnFunction( this );
	}

	// =========================================================
	//
	// INIT
	//
	// =========================================================

	public Bullet init( BulletProp pProp, BulletInfo pInfo )
	{
		// A pooled bullet comes back hidden and marked for deletion, so its look and flags are
		// reset first.
		doDelete = false;
		_root.SetActive( true );
		visible = true;
		alpha = 1;

		_prop = pProp;
		_info = pInfo;
		_state = BULLET_STATE.IDLE;
		_hitTimers.Clear();
		_time = 0;
		// Negative means not dying; _die sets the real countdown.
		_deathTimer = -1;
		_trailTimer = 0;
		_distanceTravelled = 0;
		_distanceSpawns = 0;
		_distanceGap = 0;
		// Starts at a full period, so the first timed trigger fires one rate after launch, not at
		// spawn.
		_timedTimer = pProp.timedEventRate;
		_timedSpawns = 0;
		_delay = pProp.delayTime;
		// The larger of the two counts, never below zero: info 2 and prop 0 pass through two hits
		// and die on the third.
		_penetrateRemaining = Mathf.Max( 0, Mathf.Max( pInfo.penetrate, pProp.penetration ) );
		_pointTarget = pInfo.pointTarget;

		_angle = pInfo.vectorAngle + _range( pProp.vectorRange );
		_speed = pProp.moveSpeed + _range( pProp.moveSpeedRange );
		_lifetime = _lifetimeMax = Mathf.Max( 0.01f, pProp.lifetime + _range( pProp.lifetimeRange ) );

		_pos.to( pInfo.x, pInfo.y, 0 );
		// Moves the start along the launch angle: angle 90 and distance 20 start it 20 units along
		// +y.
		if( pProp.spawnDistance != 0 )
			_pos.addTo( Mathf.Cos( _angle * Mathf.Deg2Rad ) * pProp.spawnDistance, Mathf.Sin( _angle * Mathf.Deg2Rad ) * pProp.spawnDistance );
		_origin.toPoint( _pos );
		offsetY = pProp.useOffset ? pInfo.offsetY : 0;

		// A seeking bullet told to lock on aims once at where its target stands now.
		if( pProp.lockInitialTargetPos && pInfo.seekTarget != null && _pointTarget == null )
			_pointTarget = new WMPoint( pInfo.seekTarget.pos.x, pInfo.seekTarget.pos.y, 0 );
		if( _pointTarget != null )
		{
			// A point target replaces the spread angle computed above.
			_angle = WMMath.angleBetweenPoints( _pointTarget, _pos );
			// Lobbed bullets land on the point when their life ends.
			if( pProp.lobHeight > 0 || pProp.useLifetimeAsSpeed )
				_speed = WMMath.distBetweenPoints( _pointTarget, _pos ) / _lifetimeMax;
		}
		// Spread is added after aiming, half each way: 30 gives up to 15 degrees either side.
		if( pProp.animeMissileRandomAngle > 0 )
			_angle += _range( pProp.animeMissileRandomAngle * 0.5f );

		// The velocity is built along +x and then turned to the angle.
		_velocity.to( _speed, 0, 0 );
		_velocity.rotateTo( _angle );

		_tetherDistance = pProp.tetherDistance;
		_tetherAngle = _angle;

		// prop scale times info scale; each flip is a 50% draw and makes that axis negative.
		scaleX = scaleY = pProp.scale * pInfo.scale;
		if( pProp.randomFlipXScale && SolterexCloud.instance.random.getRandomFloat( 0, 1 ) < 0.5f ) scaleX = -scaleX;
		if( pProp.randomFlipYScale && SolterexCloud.instance.random.getRandomFloat( 0, 1 ) < 0.5f ) scaleY = -scaleY;
		rotationZ = pProp.rotation + _range( pProp.rotationRange );
		// Facing the velocity overrides the random rotation chosen just before.
		if( pProp.rotateToVelocity ) rotationZ = _angle + pProp.rotationOffset;

		setColor( 1, 1, 1, 1 );
		// Only player shots aimed at enemies take the player's bullet colour; all others stay
		// white.
		if( pProp.doTint && pInfo.target == TARGET_TYPE.ENEMY && pInfo.source is Player )
		{
			Color tColor = ( (Player)pInfo.source ).bulletColor;
			setColor( tColor.r, tColor.g, tColor.b, 1 );
		}

		animate( pProp.animIdle );

		if( pProp.overrideSound != SOUND.NONE && ( pProp.forceSound || pProp.defaultSound ) )
			SolterexCloud.instance.sound.playClip( pProp.overrideSound, pProp.overrideSoundGain, !pProp.overrideSoundStack );
		if( pProp.spawnTelegraphParticle && _pointTarget != null )
			_spawnParticle( pProp.telegraphParticle, _pointTarget.x, _pointTarget.y, 0 );
		if( pProp.spawnChargeUpParticles )
			_spawnParticle( pProp.chargeParticle, _pos.x, _pos.y, offsetY );

		_live.Add( this );

		// Starting in DIE runs the full death (animation, trigger, death prop) right away, after
		// the bullet is already live.
		if( pProp.initState == BULLET_STATE.DIE )
			_die( false );

		return this;
	}

	private static float _range( float pRange )
	{
		// A zero or negative range gives no offset and draws no random number.
		if( pRange <= 0 ) return 0;
		return SolterexCloud.instance.random.getRandomFloat( -pRange, pRange );
	}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public BulletInfo info			{ get { return _info; } }
	public override bool hasShadow	{ get { return _prop != null && _prop.hasShadow; } }
	/// <summary>
	/// Abs because random flips can make scaleX negative.
	/// </summary>
	public override float shadowScale { get { return 0.5f * Mathf.Abs( scaleX ); } }
	/// <summary>
	/// Hit size follows the info scale only, not the prop scale.
	/// </summary>
	public override float radius()	{ return _prop.radius * Mathf.Abs( _info.scale ); }

	/// <summary>
	/// Bullets take no part in the collision system; hits are tested by hand in
	/// _checkEntityCollisions.
	/// </summary>
	protected override bool _initCollision()			{ return false; }
	protected override COLLISION[] _collisionArray()	{ return _COLLISION_NONE; }

	/// <summary>Enemy bullets stop with enemy time; the player's keep flying.</summary>
	public override float timeScale()
	{
		return _info.target == TARGET_TYPE.PLAYER ? ConstantsPlayer.instance.gameData.enemyTimeScale : 1;
	}

	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	protected override void _update( float dt )
	{
		if( _state == BULLET_STATE.DIE )
		{
			// A dying bullet stays put and only counts down to deletion.
			_velocity.to( 0, 0, 0 );
			_deathTimer -= dt;
			if( _deathTimer <= 0 ) doDelete = true;
			return;
		}

		if( _delay > 0 )
		{
			// While delayed it neither moves nor ages, and no triggers or hits run.
			_delay -= dt;
			return;
		}

		_time += dt;
		_lifetime -= dt;
		_updateHitTimers( dt );
		_steer( dt );

		// The position before and after the base update gives this frame's step, which feeds the
		// distance trigger.
		float tStepX = _pos.x;
		float tStepY = _pos.y;
		base._update( dt );
		tStepX = _pos.x - tStepX;
		tStepY = _pos.y - tStepY;

		// A fixed spin wins over facing the velocity.
		if( _prop.rotationSpeed != 0 ) rotationZ += _prop.rotationSpeed * dt;
		else if( _prop.rotateToVelocity && _velocity.length > 0 ) rotationZ = _velocity.angle + _prop.rotationOffset;

		// A sine arc over the lifetime: with lobHeight 40 it starts and lands at the info offset
		// and is 40 higher at half life.
		if( _prop.lobHeight > 0 )
			offsetY = _info.offsetY - Mathf.Sin( Mathf.Clamp01( _time / _lifetimeMax ) * Mathf.PI ) * _prop.lobHeight;

		_updateTriggers( dt, Mathf.Sqrt( tStepX * tStepX + tStepY * tStepY ) );
		// Stops if the bullet entered DIE during the triggers.
		if( _state == BULLET_STATE.DIE ) return;

		// Lobbed shots fly over walls and only land at the end.
		if( _prop.lobHeight <= 0 && _collisionMap != null && _collisionMap.blocksShots( _pos.x, _pos.y ) )
		{
			// Without doDieOnWallCollision the bullet keeps flying through walls.
			if( _prop.doDieOnWallCollision )
			{
				_die( true );
				return;
			}
		}

		// Lobbed bullets only test hits once their life has run out, that is where they land, and
		// they die just below on the same frame.
		if( _prop.doEntityCollisions && ( _prop.lobHeight <= 0 || _lifetime <= 0 ) )
			_checkEntityCollisions();

		// Running out of life dies without an impact particle.
		if( _state == BULLET_STATE.IDLE && _lifetime <= 0 )
			_die( false );
	}

	/// <summary>Sets the velocity for this frame: tether orbits, seeking turns, straight flight keeps it.</summary>
	private void _steer( float dt )
	{
		if( _prop.tether )
		{
			// The source while it lives and tetherAnchorParent is set, otherwise the spawn point.
			WMPoint tAnchor = _prop.tetherAnchorParent && _info.source != null && !_info.source.doDelete ? _info.source.pos : _origin;
			// Negative infinity means take that coordinate from the anchor.
			float tAnchorX = float.IsNegativeInfinity( _prop.tetherX ) ? tAnchor.x : _prop.tetherX;
			float tAnchorY = float.IsNegativeInfinity( _prop.tetherY ) ? tAnchor.y : _prop.tetherY;
			_tetherDistance += _prop.tetherGrowthRate * dt;
			if( _prop.tetherMoveTangent )
				_tetherAngle += ( _prop.tetherDirection < 0 ? -1 : 1 ) * ( _speed / Mathf.Max( 1, _tetherDistance ) ) * Mathf.Rad2Deg * dt;
			float tX = tAnchorX + Mathf.Cos( _tetherAngle * Mathf.Deg2Rad ) * _tetherDistance;
			float tY = tAnchorY + Mathf.Sin( _tetherAngle * Mathf.Deg2Rad ) * _tetherDistance;
			// The velocity is this frame's displacement to the orbit point divided by dt.
			_velocity.to( ( tX - _pos.x ) / dt, ( tY - _pos.y ) / dt, 0 );
			return;
		}

		TileEntity tTarget = _info.seekTarget;
		// Seeking needs no point target and a live, targetable seek target; otherwise the velocity
		// is left as it is.
		if( !_prop.seekTarget || _pointTarget != null || tTarget == null || tTarget.doDelete || !tTarget.targetable ) return;
		// Flies straight until animeMissileDelay seconds have passed.
		if( _time < _prop.animeMissileDelay ) return;

		float tWanted = WMMath.angleBetweenPoints( tTarget.pos, _pos );
		if( _prop.looseTracking )
		{
			// Turns toward the target at looseTrackingSpeed degrees a second (times ten: the props
			// give small rates such as 1 for a lazy drift).
			float tDiff = WMMath.differenceBetweenAngles( _angle, tWanted );
			float tTurn = _prop.looseTrackingSpeed * 10f * dt;
			// Turn per frame is capped: looseTrackingSpeed 3 and dt 0.1 allow at most 3 degrees.
			_angle += Mathf.Clamp( tDiff, -tTurn, tTurn );
		}
		else
			_angle = tWanted;

		_velocity.to( _speed, 0, 0 );
		_velocity.rotateTo( _angle );
	}

	/// <summary>Distance and timed triggers; after the set number of spawns a gap is left.</summary>
	private void _updateTriggers( float dt, float pMoved )
	{
		if( _prop.doDistanceTrigger && _prop.distanceToEvent > 0 )
		{
			_distanceTravelled += pMoved;
			// With distanceToEvent 50 and a gap of 100, the trigger after a gap comes only after
			// 150 units.
			if( _distanceTravelled >= _prop.distanceToEvent + _distanceGap )
			{
				// Resets to zero, so any overshoot past the threshold is dropped.
				_distanceTravelled = 0;
				_distanceGap = 0;
				_prop.runDistanceTrigger( this );
				_distanceSpawns++;
				if( _prop.distanceSpawnCountBeforeGap > 0 && _distanceSpawns >= _prop.distanceSpawnCountBeforeGap )
				{
					_distanceSpawns = 0;
					_distanceGap = _prop.distanceGapLength;
				}
			}
		}

		if( _prop.doTimedTrigger && _prop.timedEventRate > 0 )
		{
			_timedTimer -= dt;
			if( _timedTimer <= 0 )
			{
				_timedTimer = _prop.timedEventRate;
				_prop.runTimedTrigger( this );
				_timedSpawns++;
				if( _prop.timedSpawnCountBeforeGap > 0 && _timedSpawns >= _prop.timedSpawnCountBeforeGap )
				{
					_timedSpawns = 0;
					// A gap lengthens only the next wait; the timer is back to its plain rate
					// afterwards.
					_timedTimer += _prop.timedGapDuration;
				}
			}
		}

		if( _prop.trailParticle != PARTICLE_TYPE.NONE && _prop.trailParticleRate > 0 )
		{
			_trailTimer -= dt;
			if( _trailTimer <= 0 )
			{
				_trailTimer = _prop.trailParticleRate;
				_spawnParticle( _prop.trailParticle, _pos.x, _pos.y, offsetY );
			}
		}
	}

	// =========================================================
	//
	// HITS
	//
	// =========================================================

	private void _updateHitTimers( float dt )
	{
		if( _hitTimers.Count < 1 ) return;
		_hitExpired.Clear();
		// The keys are copied because values are written while walking them.
		foreach( TileEntity tEntity in new List<TileEntity>( _hitTimers.Keys ) )
		{
			float tTime = _hitTimers[tEntity] - dt;
			if( tTime <= 0 ) _hitExpired.Add( tEntity );
			else _hitTimers[tEntity] = tTime;
		}
		foreach( TileEntity tEntity in _hitExpired )
			_hitTimers.Remove( tEntity );
	}

	private void _checkEntityCollisions()
	{
		switch( _info.target )
		{
			case TARGET_TYPE.PLAYER:
				// The player is tested with its hitRadius rather than radius().
				if( _player != null && !_player.isDead() && _player.targetable && _touches( _player, _player.hitRadius() ) )
					_hitEntity( _player );
				break;

			case TARGET_TYPE.ENEMY:
				if( _quadManager == null ) return;
				// A 64-unit margin over the bullet's radius when picking quads, so enemies near
				// quad edges are still found.
				float tReach = radius() + 64;
				foreach( WorldQuad tQuad in _quadManager.getQuadsInRange( _pos.x, _pos.y, tReach ) )
				{
					foreach( TileEntity tEntity in tQuad.getEntityForType( ENTITY_TYPE.ENEMY ) )
					{
						if( tEntity == null || tEntity.doDelete || !tEntity.targetable ) continue;
						if( !_touches( tEntity, tEntity.radius() ) ) continue;
						_hitEntity( tEntity );
						// Stops at once when this hit killed the bullet, so one shot cannot hit
						// more enemies on the same frame.
						if( _state == BULLET_STATE.DIE ) return;
					}
				}
				break;
		}
	}

	private bool _touches( TileEntity pEntity, float pRadius )
	{
		if( _hitTimers.ContainsKey( pEntity ) ) return false;
		float tDx = pEntity.pos.x - _pos.x;
		float tDy = pEntity.pos.y - _pos.y;
		float tReach = radius() + pRadius;
		// Squared distances are compared, which avoids a square root.
		return tDx * tDx + tDy * tDy <= tReach * tReach;
	}

	/// <summary>
	/// Deals the damage (the info's override when set, else prop damage × prop mod × info mod) and
	/// the statuses, then dies unless it may penetrate or survives entity hits.
	/// </summary>
	private void _hitEntity( TileEntity pEntity )
	{
		// Any override of zero or more wins; otherwise damage 10, prop mod 1.5 and info mod 2 give
		// 30.
		float tDamage = _info.overrideDamage >= 0 ? _info.overrideDamage : _prop.damage * _prop.damageMod * _info.damageMod;
		// A still bullet takes its hit angle from its position to the entity instead.
		float tAngle = _velocity.length > 0 ? _velocity.angle : WMMath.angleBetweenPoints( pEntity.pos, _pos );

		if( tDamage > 0 )
			pEntity.takeInteraction( InteractionPacket.pass( INTERACTION.DAMAGE, "dmg", tDamage, "angle", tAngle ) );
		_applyStatuses( pEntity, _prop.statusInfos );
		_applyStatuses( pEntity, _info.statusInfos );

		if( _prop.screenShakeOnHitMagnitude > 0 )
			ConstantsEvent.instance.screenShake( tAngle, 0.3f, _prop.screenShakeOnHitMagnitude, 55f );

		// Pulse damage lets the same entity be hit again after dotPulseTime.
		_hitTimers[pEntity] = _prop.doPulseDamage && _prop.dotPulseTime > 0 ? _prop.dotPulseTime : float.PositiveInfinity;

		// Bullets that survive entity hits never use up penetration.
		if( !_prop.doDieOnEntityCollision ) return;
		if( _penetrateRemaining > 0 )
		{
			_penetrateRemaining--;
			return;
		}
		_die( true );
	}

	private void _applyStatuses( TileEntity pEntity, StatusBase[] pStatuses )
	{
		if( pStatuses == null ) return;
		foreach( StatusBase tStatus in pStatuses )
		{
			// A chance of 1 or more applies without a draw; 0.25 applies when the draw is below
			// 0.25.
			if( tStatus.applyChance < 1 && SolterexCloud.instance.random.getRandomFloat( 0, 1 ) >= tStatus.applyChance ) continue;
			pEntity.takeInteraction( InteractionPacket.pass( INTERACTION.STATUS, "status", tStatus.copy() ) );
		}
	}

	// =========================================================
	//
	// DEATH
	//
	// =========================================================

	/// <summary>
	/// Plays the death animation (an impact shows its particle), runs the prop's death trigger and
	/// fires its deathProp from here. The bullet is deleted when the animation ends.
	/// </summary>
	private void _die( bool pImpact )
	{
		// A second death is ignored, so the trigger and death prop run once per shot.
		if( _state == BULLET_STATE.DIE ) return;
		_state = BULLET_STATE.DIE;
		_deathTimer = _DEATH_TIME_MAX;
		_velocity.to( 0, 0, 0 );

		if( _prop.randomizeDeathRotation )
			rotationZ = SolterexCloud.instance.random.getRandomFloat( 0, 360 );
		animate( _prop.animDeath );

		if( pImpact )
			_spawnParticle( _prop.impactParticle, _pos.x, _pos.y, _prop.impactParticleOffsetY >= 0 ? -_prop.impactParticleOffsetY : offsetY );

		if( _prop.doDeathTrigger )
		{
			_prop.runDeathTrigger( this );
			// The death prop gets this shot's source, target and damage values, fired from here
			// along the last angle.
			if( _prop.deathProp != null )
				_fireBulletManual( _prop.deathProp, new BulletInfo( _info.source, _angle, _pos.x, _pos.y, _info.offsetY, _info.target, _info.damageMod, _info.overrideDamage ) );
		}
	}

	protected override void _onAnimationEvent()
	{
		// The animation end deletes the bullet sooner than the death timer would.
		if( _state == BULLET_STATE.DIE ) doDelete = true;
	}

	private void _spawnParticle( PARTICLE_TYPE pType, float pX, float pY, float pOffsetY )
	{
		if( pType == PARTICLE_TYPE.NONE ) return;
		ConstantsEvent.instance.spawnParticle( null, pType, _angle, 1, pX, pY, 0, pOffsetY );
	}

	// =========================================================
	//
	// NULLIFY
	//
	// =========================================================

	/// <summary>Kills every live bullet aimed at pTarget within pRadius of (pX, pY).</summary>
	public static void nullifyInRange( float pX, float pY, float pRadius, TARGET_TYPE pTarget )
	{
		// Walks a snapshot of the live list rather than the list itself.
		foreach( Bullet tBullet in _live.ToArray() )
		{
			// Bullets already dying, deleted or aimed at the other side are skipped.
			if( tBullet.doDelete || tBullet._state == BULLET_STATE.DIE || tBullet._info.target != pTarget ) continue;
			float tDx = tBullet._pos.x - pX;
			float tDy = tBullet._pos.y - pY;
			if( tDx * tDx + tDy * tDy <= pRadius * pRadius )
				tBullet._die( true );
		}
	}
}
