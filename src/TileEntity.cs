using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An element that lives on the tile map: it moves by its velocity against the collision map,
/// faces and ranges the player, fires bullets and lasers, runs component attacks and their phases,
/// carries particles and a shadow, and receives interactions (damage, statuses, pickups) through
/// takeInteraction.
/// </summary>
public class TileEntity : GameElement
{
	/// <summary>Attached particles are emitted this often unless a rate is given.</summary>
	protected const float _TIMER_PARTICLE_MAX = 0.1f;

	// Which collision values stop each kind of mover.
	protected static readonly COLLISION[] _COLLISION_NONE		= new COLLISION[] {};
	protected static readonly COLLISION[] _COLLISION_DEFAULT	= new COLLISION[] { COLLISION.WALL, COLLISION.HOLE, COLLISION.PILLAR, COLLISION.PILLAR_SHOOT_OVER };
	protected static readonly COLLISION[] _COLLISION_PLAYER	= new COLLISION[] { COLLISION.WALL, COLLISION.HOLE, COLLISION.PILLAR, COLLISION.PILLAR_SHOOT_OVER };
	protected static readonly COLLISION[] _COLLISION_FLOAT		= new COLLISION[] { COLLISION.WALL, COLLISION.PILLAR, COLLISION.PILLAR_SHOOT_OVER };
	protected static readonly COLLISION[] _COLLISION_DROP		= new COLLISION[] { COLLISION.WALL, COLLISION.PILLAR };

	protected Player				_player;
	protected WMTweener				_tween;
	protected Shadow				_shadow;
	protected TileCollisionMap		_collisionMap;
	protected WorldQuadManager		_quadManager;
	protected ModsAttackInfo		_modsAttack;
	protected Laser					_laser;
	protected List<AttachedParticle>	_particles;

	protected List<CompAttackBase>	_componentAttacks;
	protected List<ComponentAttackPhaseInfo> _compPhases;
	protected ComponentAttackPhaseInfo _compPhaseCurrent;
	private float					_compPhaseTimer;

	protected float					_firingOffsetX;
	protected float					_firingOffsetY;
	protected ENTITY_TYPE			_entityType;
	protected bool					_doCollision;
	protected bool					_targetable;
	protected float					_timeScale;
	protected int					_uniqueIndex;
	protected Color					_tintBase;
	private WMPoint					_targetPoint;

	/// <summary>Distance to the player's gun, kept by the player while this is in its range list.</summary>
	public float rangeFromPlayer;

	public TileEntity( ENTITY_TYPE pType, ASSET asset = ASSET.NONE, string id = "",
	                   float x = 0, float y = 0, float z = 0,
	                   float rotX = 0, float rotY = 0, float rotZ = 0,
	                   float scale = 1, float scaleX = 0, float scaleY = 0, float scaleZ = 0 ) : base( asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ )
	{
		_entityType = pType;
		_doCollision = _initCollision();
		_targetable = true;
		_timeScale = 1;
		_tintBase = new Color( 1, 1, 1, 1 );
		_targetPoint = new WMPoint( 0, 0, 0 );
		_particles = new List<AttachedParticle>();
		_componentAttacks = new List<CompAttackBase>();
		_compPhases = new List<ComponentAttackPhaseInfo>();
		_compPhaseCurrent = null;
		// World builds entities before it adds them; constructors may already need the floor.
		_collisionMap = ConstantsGameplay.instance.collisionMap;
		_quadManager = ConstantsGameplay.instance.quadManager;

		// The counter is reset by World for each floor, so indexes repeat for the same layout.
		if( _useUniqueIndex )
		{
			_uniqueIndex = SolterexCloud.instance.getInt( CLOUD.INT_UNQIQUE_TILE_ENT );
			SolterexCloud.instance.setInt( CLOUD.INT_UNQIQUE_TILE_ENT, _uniqueIndex + 1 );
		}
	}

	public override void dispose()
	{
		_endLaser();
		_removeComponentsAttack();
		foreach( ComponentAttackPhaseInfo tPhase in _compPhases )
			tPhase.dispose();
		_compPhases.Clear();
		_compPhaseCurrent = null;
		_particles.Clear();

		if( _quadManager != null && _entityType != ENTITY_TYPE.NON_TRACKED )
			_quadManager.removeEntity( this );

		if( _shadow != null )
			_shadow.doDelete = true;

		_shadow = null;
		_player = null;
		_tween = null;
		_collisionMap = null;
		_quadManager = null;
		_targetPoint = null;
		base.dispose();
	}

	// =========================================================
	//
	// SETUP (World._addEntity)
	//
	// =========================================================

	/// <summary>
	/// World hands every entity the current player as it adds it; the collision map and quads of the
	/// floor are picked up at the same moment.
	/// </summary>
	public virtual void setPlayer( Player pPlayer )
	{
		_player = pPlayer;
		_collisionMap = ConstantsGameplay.instance.collisionMap;
		_quadManager = ConstantsGameplay.instance.quadManager;
	}

	public void setTween( WMTweener pTween )		{ _tween = pTween; }
	public void setShadow( Shadow pShadow )		{ _shadow = pShadow; }

	/// <summary>Generator data given through EntityData; entities that take some override this.</summary>
	public virtual void customInit( object[] pData ) {}

	/// <summary>Elite and other special spawns; enemies override this.</summary>
	public virtual void specialStatusInit( int pSpecialStatus ) {}

	// =========================================================
	//
	// GETS
	//
	// =========================================================

	public ENTITY_TYPE entityType		{ get { return _entityType; } }
	/// <summary>The attack mods, set up on first use for entities that never refreshed them (elites' extra attack).</summary>
	public ModsAttackInfo modsAttack
	{
		get
		{
			if( _modsAttack == null ) refreshModsAttack();
			return _modsAttack;
		}
	}

	public bool targetable				{ get { return _targetable; } }
	public bool isVisible				{ get { return _sprite != null && _sprite.isVisible; } }
	public virtual bool hasShadow		{ get { return false; } }
	public virtual float shadowScale	{ get { return 1; } }

	public virtual float firingOffsetX				{ get { return _firingOffsetX; } }
	public virtual float firingOffsetY				{ get { return _firingOffsetY; } }
	public virtual float projectileSpawnOffsetX	{ get { return firingOffsetX; } }
	public virtual float projectileSpawnOffsetY	{ get { return firingOffsetY + _targetOffsetY(); } }
	public virtual float laserSpawnOffsetX			{ get { return projectileSpawnOffsetX; } }
	public virtual float laserSpawnOffsetY			{ get { return projectileSpawnOffsetY; } }

	/// <summary>The point shots aim at: the body, raised from the feet by _targetOffsetY.</summary>
	public WMPoint targetPoint
	{
		get
		{
			_targetPoint.to( _pos.x, _pos.y + _targetOffsetY(), 0 );
			return _targetPoint;
		}
	}

	/// <summary>Body size for bullets, lasers and range checks.</summary>
	public virtual float radius()		{ return _collisionWidth() * 0.5f; }

	/// <summary>Size a bullet must reach to hit; the player's is smaller than its body.</summary>
	public virtual float hitRadius()	{ return radius(); }

	/// <summary>Entities slowed by a status scale their own time; enemies also stop with time stop.</summary>
	public override float timeScale()
	{
		return _timeScale * ConstantsPlayer.instance.gameData.enemyTimeScale;
	}

	protected virtual bool _useUniqueIndex		{ get { return false; } }
	protected virtual bool _initCollision()	{ return true; }
	protected virtual COLLISION[] _collisionArray()	{ return _COLLISION_DEFAULT; }
	protected virtual int _collisionWidth()	{ return 10; }
	protected virtual int _collisionHeight()	{ return Mathf.Max( 2, _collisionWidth() / 2 ); }
	protected virtual int _targetOffsetY()		{ return -16; }
	protected virtual int _sortY()				{ return Mathf.FloorToInt( _pos.y ); }

	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	protected override void _update( float dt )
	{
		updatePositionFromVelocity( dt );
		_updateParticles( dt );

		if( _quadManager != null && _entityType != ENTITY_TYPE.NON_TRACKED )
			_quadManager.updateEntity( this );

		if( _shadow != null )
			_shadow.updatePos();

		base._update( dt );
	}

	/// <summary>
	/// Moves one axis at a time so an entity slides along a wall instead of sticking to it. A blocked
	/// axis stops and reports the push through _onWallCollision.
	/// </summary>
	public override void updatePositionFromVelocity( float dt )
	{
		if( !_doCollision || _collisionMap == null )
		{
			base.updatePositionFromVelocity( dt );
			return;
		}

		float tDx = _velocity.x * dt;
		float tDy = _velocity.y * dt;
		COLLISION[] tArray = _collisionArray();

		if( tDx != 0 )
		{
			if( _isBoxFree( _pos.x + tDx, _pos.y, tArray ) )
				_pos.x += tDx;
			else
				_onWallCollision( _velocity.x, 0 );
		}

		if( tDy != 0 )
		{
			if( _isBoxFree( _pos.x, _pos.y + tDy, tArray ) )
				_pos.y += tDy;
			else
				_onWallCollision( 0, _velocity.y );
		}
	}

	private bool _isBoxFree( float pX, float pY, COLLISION[] pArray )
	{
		float tHalfW = _collisionWidth() * 0.5f;
		float tHalfH = _collisionHeight() * 0.5f;
		return !_collisionMap.isBlocked( pX - tHalfW, pY - tHalfH, pArray )
			&& !_collisionMap.isBlocked( pX + tHalfW, pY - tHalfH, pArray )
			&& !_collisionMap.isBlocked( pX - tHalfW, pY + tHalfH, pArray )
			&& !_collisionMap.isBlocked( pX + tHalfW, pY + tHalfH, pArray );
	}

	/// <summary>pX, pY: the velocity that was pushing into the wall.</summary>
	protected virtual void _onWallCollision( float pX, float pY ) {}

	protected override void _postRender()
	{
		base._postRender();
		setRenderDepth( _sortY() );
	}

	// =========================================================
	//
	// INTERACTION
	//
	// =========================================================

	public void takeInteraction( InteractionPacket pData )
	{
		_handleInteraction( pData );
	}

	protected virtual void _handleInteraction( InteractionPacket pData ) {}

	/// <summary>
	/// Damage with an angle of PositiveInfinity has no direction (no blood trail, no shake).
	/// pNoCount damage kills without kill credit.
	/// </summary>
	protected void _dealDamageToEntity( TileEntity pEntity, float pDamage, float pAngle = float.PositiveInfinity, bool pNoCount = false )
	{
		if( pEntity == null ) return;
		pEntity.takeInteraction( InteractionPacket.pass( INTERACTION.DAMAGE, "dmg", pDamage, "angle", pAngle, "nocount", pNoCount ) );
	}

	/// <summary>Drops whatever this entity is in the middle of; the player clears its knockback and aim.</summary>
	protected virtual void _clearResponsibilities()
	{
		_velocity.to( 0, 0, 0 );
	}

	public virtual void teleportTo( float pX, float pY )
	{
		_clearResponsibilities();
		_pos.to( pX, pY );
	}

	/// <summary>Moves to a random safe floor tile of the level.</summary>
	protected void _teleportRandom()
	{
		WMIntPoint tTile = _collisionMap.getRandomOpenTile( _collisionArray() );
		teleportTo( tTile.x * 32 + 16, tTile.y * 32 + 16 );
	}

	// =========================================================
	//
	// TINT
	//
	// =========================================================

	/// <summary>The tint the entity returns to when flashes and temporary tints end.</summary>
	protected void _setTintBase( Color pColor, bool pApply = true )
	{
		_tintBase = pColor;
		if( pApply )
			setColor( _tintBase.r, _tintBase.g, _tintBase.b, _tintBase.a );
	}

	protected void _clearTintBase()
	{
		_setTintBase( new Color( 1, 1, 1, 1 ) );
	}

	// =========================================================
	//
	// PLAYER / POINT GEOMETRY
	//
	// =========================================================

	protected float _calcPlayerAngle()
	{
		return WMMath.angleBetweenPoints( _player.pos, _pos );
	}

	/// <summary>Aims where the player will be by the time a shot of average speed arrives.</summary>
	protected float _calcPlayerAngleLead( float pBulletSpeed = 225 )
	{
		float tTime = WMMath.distBetweenPoints( _player.pos, _pos ) / pBulletSpeed;
		return WMMath.angleBetweenPoints( _player.pos.x + _player.velocity.x * tTime, _player.pos.y + _player.velocity.y * tTime, _pos.x, _pos.y );
	}

	protected float _calcEntityAngle( TileEntity pEntity )
	{
		return WMMath.angleBetweenPoints( pEntity.pos, _pos );
	}

	protected float _quickGetPlayerRange()
	{
		return WMMath.distBetweenPoints( _player.pos, _pos );
	}

	/// <summary>Compares squared distances, so no square root is taken.</summary>
	protected bool _quickIsPlayerInRange( float pRange )
	{
		return _quickIsPointInRange( _player.pos, pRange );
	}

	protected bool _quickIsPointInRange( WMPoint pPoint, float pRange )
	{
		float tDx = pPoint.x - _pos.x;
		float tDy = pPoint.y - _pos.y;
		return tDx * tDx + tDy * tDy <= pRange * pRange;
	}

	/// <summary>
	/// True when nothing that blocks sight (walls, blocking pillars) lies between (pX, pY) plus the
	/// offsets and pTarget. Holes and shoot-over pillars don't block it.
	/// </summary>
	protected bool _checkTiledLineOfSight( float pX, float pY, WMPoint pTarget, float pOffsetX = 0, float pOffsetY = 0 )
	{
		if( _collisionMap == null ) return true;
		return _collisionMap.checkLineOfSight( pX + pOffsetX, pY + pOffsetY, pTarget.x, pTarget.y );
	}

	// =========================================================
	//
	// PARTICLES
	//
	// =========================================================

	/// <summary>
	/// Emits pParticleType on this entity every pRate seconds (0.15 when -1) for pDur seconds, or
	/// until _removeParticle when pDur is -1. The same type is only attached once.
	/// </summary>
	protected virtual void _addParticle( PARTICLE_TYPE pParticleType, float pDur = -1, float pRate = -1 )
	{
		foreach( AttachedParticle tParticle in _particles )
		{
			if( tParticle.type == pParticleType )
			{
				tParticle.duration = pDur;
				return;
			}
		}
		_particles.Add( new AttachedParticle( pParticleType, pDur, pRate > 0 ? pRate : _TIMER_PARTICLE_MAX ) );
	}

	protected void _removeParticle( PARTICLE_TYPE pParticleType )
	{
		for( int i = _particles.Count - 1; i >= 0; --i )
		{
			if( _particles[i].type == pParticleType )
				_particles.RemoveAt( i );
		}
	}

	private void _updateParticles( float dt )
	{
		for( int i = _particles.Count - 1; i >= 0; --i )
		{
			AttachedParticle tParticle = _particles[i];
			tParticle.timer -= dt;
			if( tParticle.timer <= 0 )
			{
				tParticle.timer += tParticle.rate;
				ConstantsEvent.instance.spawnParticle( _pos, tParticle.type, float.NegativeInfinity, 1, 0, 0, 0, _targetOffsetY() );
			}
			if( tParticle.duration >= 0 )
			{
				tParticle.duration -= dt;
				if( tParticle.duration <= 0 )
					_particles.RemoveAt( i );
			}
		}
	}

	/// <summary>One particle type emitted on a timer by an entity.</summary>
	protected class AttachedParticle
	{
		public PARTICLE_TYPE type;
		public float duration;
		public float rate;
		public float timer;

		public AttachedParticle( PARTICLE_TYPE pType, float pDuration, float pRate )
		{
			type = pType;
			duration = pDuration;
			rate = pRate;
			timer = 0;
		}
	}

	// =========================================================
	//
	// BULLETS
	//
	// =========================================================

	/// <summary>
	/// Fires pProp at pAngle from this entity's position plus pRelativeOriginX; pRelativeOriginY is
	/// the bullet's height offset, not a y shift.
	/// </summary>
	protected void _fireBulletAngle( BulletProp pProp, float pAngle, float pRelativeOriginX = 0, float pRelativeOriginY = 0, TARGET_TYPE pTargets = TARGET_TYPE.PLAYER, float pDamageMod = 1, float pOverrideDamage = -1, StatusBase[] pStatusInfos = null, float pScale = 1, int pPenetrate = 0, bool pRegenMana = false )
	{
		_fireBulletManual( pProp, new BulletInfo( this, pAngle, _pos.x + pRelativeOriginX, _pos.y, pRelativeOriginY, pTargets, pDamageMod, pOverrideDamage, null, null, pStatusInfos, pScale, pPenetrate, pRegenMana ) );
	}

	/// <summary>
	/// Fires at pTarget (turned by angleOffset degrees); seeking props keep following it. Returns
	/// the angle fired at.
	/// </summary>
	protected float _fireBulletAtTarget( BulletProp pProp, TileEntity pTarget, float pRelativeOriginX = 0, float pRelativeOriginY = 0, TARGET_TYPE pTargets = TARGET_TYPE.PLAYER, float pDamageMod = 1, float pOverrideDamage = -1, float angleOffset = 0, StatusBase[] pStatusInfos = null )
	{
		float tAngle = WMMath.angleBetweenPoints( pTarget.pos.x, pTarget.pos.y, _pos.x + pRelativeOriginX, _pos.y ) + angleOffset;
		_fireBulletManual( pProp, new BulletInfo( this, tAngle, _pos.x + pRelativeOriginX, _pos.y, pRelativeOriginY, pTargets, pDamageMod, pOverrideDamage, pTarget, null, pStatusInfos ) );
		return tAngle;
	}

	/// <summary>Fires toward a fixed point; lobbed props land on it.</summary>
	protected void _fireBulletAtPoint( BulletProp pProp, WMPoint pPoint, float pRelativeOriginX = 0, float pRelativeOriginY = 0, TARGET_TYPE pTargets = TARGET_TYPE.PLAYER, float pDamageMod = 1, float pOverrideDamage = -1 )
	{
		float tAngle = WMMath.angleBetweenPoints( pPoint.x, pPoint.y, _pos.x + pRelativeOriginX, _pos.y );
		_fireBulletManual( pProp, new BulletInfo( this, tAngle, _pos.x + pRelativeOriginX, _pos.y, pRelativeOriginY, pTargets, pDamageMod, pOverrideDamage, null, new WMPoint( pPoint.x, pPoint.y, 0 ) ) );
	}

	/// <summary>World spawns the bullet on SPAWN_BULLET with the keys "prop" and "info".</summary>
	protected internal void _fireBulletManual( BulletProp pProp, BulletInfo pInfo )
	{
		SolterexCloud.instance.dispatcher.dispatchEvent( WMEvent.EventWithKeysAndObjects( EVENT.SPAWN_BULLET, "prop", pProp, "info", pInfo ) );
	}

	// =========================================================
	//
	// LASERS (one persistent laser per entity)
	//
	// =========================================================

	/// <summary>
	/// Starts the entity's laser the first time and keeps it after that; returns its angle.
	/// </summary>
	protected float _fireLaser( TileEntity pTarget, TARGET_TYPE pTargetTypes, float pOffsetX, float pOffsetY, LaserProp pProp, float pDamageOverride = -1, float pDamageMod = 1 )
	{
		if( _laser == null )
			_laser = _fireCustomLaser( pTarget, pTargetTypes, pProp, pDamageOverride, pDamageMod );

		_setLaserTarget( pTarget, pOffsetX, pOffsetY );
		return _laser.angle;
	}

	protected Laser _fireCustomLaser( TileEntity pTarget, TARGET_TYPE pTargetTypes, LaserProp pProp, float pDamageOverride = -1, float pDamageMod = 1, bool pManaRegen = false, bool pAccelerating = false )
	{
		return ConstantsEvent.instance.spawnLaser( this, pTarget, pTargetTypes, pDamageOverride, pDamageMod, pProp, pManaRegen, pAccelerating );
	}

	/// <summary>Without a target the laser keeps its offset and aim.</summary>
	protected float _setLaserTarget( TileEntity pTarget, float pOffsetX, float pOffsetY )
	{
		if( _laser == null || pTarget == null ) return 0;
		_laser.setOffset( pOffsetX, pOffsetY );
		_laser.setTarget( pTarget );
		return _laser.angle;
	}

	/// <summary>Points the laser at pAngle (or at pTarget when given).</summary>
	protected float _setLaserAngle( WMPoint pTarget, float pOffsetX, float pOffsetY, float pAngle = -1 )
	{
		if( _laser == null ) return 0;
		_laser.setOffset( pOffsetX, pOffsetY );
		_laser.setAngle( pTarget, pAngle );
		return _laser.angle;
	}

	protected void _endLaser()
	{
		if( _laser == null ) return;
		_laser.doDelete = true;
		_laser = null;
	}

	// =========================================================
	//
	// COMPONENT ATTACKS
	//
	// =========================================================

	/// <summary>
	/// Resets the attack mods to their defaults; subclasses set their own values after calling this.
	/// The object is kept, so components built from it see the new values.
	/// </summary>
	public virtual void refreshModsAttack()
	{
		if( _modsAttack == null )
		{
			_modsAttack = new ModsAttackInfo();
			return;
		}
		_modsAttack.bulletsPerShot = 1;
		_modsAttack.shotsPerVolley = 0;
		_modsAttack.fireRate = 1;
		_modsAttack.damagePerBullet = 1;
		_modsAttack.bulletSpeed = 1;
		_modsAttack.bulletSize = 1;
		_modsAttack.procFrequencyMod = 1;
		_modsAttack.isPlayer = false;
		_modsAttack.magnitude = 1;
	}

	/// <summary>
	/// Adds a component that fires on its own timers. It starts paused: the owner unpauses its
	/// components when it starts attacking (aggro, or the player's rebuild).
	/// </summary>
	public CompAttackBase addComponentAttack( COMPONENTS_ATTACK pComp, ModsAttackInfo pMods, BulletProp pBulletProp, float pCustomTimeBetweenShots = -1, float pCustomTimeBetweenVolleys = -1, int pCustomBulletsPerShot = -1, int pCustomShotsPerVolley = -1, int pWeight = 0, float pTimerOff = 0, float pTimerOn = 0, bool pTimerDefaultOn = false, int pId = 1, LaserProp pLaserProp = null, int pTargetIndex = 0, float pDamageMod = 1, float pCustomBulletSize = 1, int pPenetrate = 0, bool pRegenMana = false )
	{
		CompAttackBase tComp = CompAttackBase.create( pComp, this, pMods, pBulletProp, pCustomTimeBetweenShots, pCustomTimeBetweenVolleys, pCustomBulletsPerShot, pCustomShotsPerVolley, pWeight, pTimerOff, pTimerOn, pTimerDefaultOn, pId, pLaserProp, pTargetIndex, pDamageMod, pCustomBulletSize, pPenetrate, pRegenMana );
		_componentAttacks.Add( tComp );
		return tComp;
	}

	private CompAttackBase _addComponentAttack( ComponentAttackInfo pInfo )
	{
		return addComponentAttack( pInfo.component, pInfo.mods, pInfo.bulletProp, pInfo.customTimeBetweenShots, pInfo.customTimeBetweenVolleys, pInfo.customBulletsPerShot, pInfo.customShotsPerVolley, pInfo.weight, pInfo.timerOff, pInfo.timerOn, pInfo.timerDefaultOn, pInfo.id, pInfo.laserProp, pInfo.targetIndex, pInfo.damageMod, pInfo.customBulletSize, pInfo.penetrate, pInfo.regenMana );
	}

	protected CompAttackBase _getComponentAttack( int pId )
	{
		foreach( CompAttackBase tComp in _componentAttacks )
		{
			if( tComp.id == pId ) return tComp;
		}
		return null;
	}

	protected bool _hasComponentAttack( int pId )
	{
		return _getComponentAttack( pId ) != null;
	}

	/// <summary>The first id from pId upward that no component uses.</summary>
	protected int _getFreeComponentAttackId( int pId )
	{
		while( _hasComponentAttack( pId ) ) pId++;
		return pId;
	}

	protected void _removeComponentsAttack()
	{
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.dispose();
		_componentAttacks.Clear();
	}

	protected void _pauseAllComponentAttacks()
	{
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.pause();
	}

	protected void _unpauseAllComponentAttacks()
	{
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.unpause();
	}

	/// <summary>Fires every component once now, whatever its timers say.</summary>
	protected void _fireAllComponentAttacks()
	{
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.fire();
	}

	protected bool _isAnyComponentReadyToFire( float dt )
	{
		foreach( CompAttackBase tComp in _componentAttacks )
		{
			if( tComp.isReadyToFire( dt ) ) return true;
		}
		return false;
	}

	/// <summary>Each component aims at the entry of pTargets its target index names (the last when short).</summary>
	protected void _setComponentTarget( List<TileEntity> pTargets )
	{
		if( pTargets.Count < 1 )
		{
			_clearComponentTarget();
			return;
		}
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.setTarget( pTargets[ Mathf.Min( tComp.targetIndex, pTargets.Count - 1 ) ] );
	}

	protected void _clearComponentTarget()
	{
		foreach( CompAttackBase tComp in _componentAttacks )
			tComp.setTarget( null );
	}

	/// <summary>
	/// Switches phase when the phase logic asks for another trigger, then advances every component.
	/// With pFire false the timers run but nothing is fired. Returns true when a component fired.
	/// </summary>
	protected bool _runComponentAttacks( float dt, bool pFire = true )
	{
		if( _compPhases.Count > 0 )
		{
			_compPhaseTimer += dt;
			PHASE_TRIGGER_TYPE tTrigger = _runComponentPhaseChangeLogic( dt );
			if( _compPhaseCurrent == null || tTrigger != _compPhaseCurrent.trigger )
				_setComponentPhase( tTrigger );
		}

		bool tFired = false;
		for( int i = 0; i < _componentAttacks.Count; ++i )
		{
			if( _componentAttacks[i].update( dt, pFire ) )
				tFired = true;
		}
		return tFired;
	}

	/// <summary>
	/// Adds a phase of components. The DEFAULT phase starts at once; the others start when
	/// _runComponentPhaseChangeLogic names their trigger.
	/// </summary>
	public void addPhase( int pPhaseId, PHASE_TRIGGER_TYPE pTrigger, params ComponentAttackInfo[] pComponents )
	{
		_compPhases.Add( new ComponentAttackPhaseInfo( pPhaseId, pTrigger, pComponents ) );
		if( _compPhaseCurrent == null && pTrigger == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT )
			_setComponentPhase( pTrigger );
	}

	/// <summary>
	/// Base logic: timed phases take over when their period comes round and hand back to the default
	/// phase after their duration.
	/// </summary>
	protected virtual PHASE_TRIGGER_TYPE _runComponentPhaseChangeLogic( float dt )
	{
		PHASE_TRIGGER_TYPE tCurrent = _compPhaseCurrent == null ? PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT : _compPhaseCurrent.trigger;
		float tPeriod = _timedPhasePeriod( tCurrent );
		if( tPeriod > 0 )
		{
			if( _compPhaseTimer >= _compPhaseCurrent.duration )
				return PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT;
			return tCurrent;
		}
		foreach( ComponentAttackPhaseInfo tPhase in _compPhases )
		{
			tPeriod = _timedPhasePeriod( tPhase.trigger );
			if( tPeriod > 0 && _compPhaseTimer >= tPeriod )
				return tPhase.trigger;
		}
		return tCurrent;
	}

	private float _timedPhasePeriod( PHASE_TRIGGER_TYPE pTrigger )
	{
		switch( pTrigger )
		{
			case PHASE_TRIGGER_TYPE.PHASE_TRIGGER_TIMED_EVERY_FIFTEEN:	return 15;
			case PHASE_TRIGGER_TYPE.PHASE_TRIGGER_TIMED_EVERY_THIRTY:	return 30;
			case PHASE_TRIGGER_TYPE.PHASE_TRIGGER_TIMED_EVERY_FORTYFIVE:	return 45;
		}
		return 0;
	}

	/// <summary>True when no phase has pTrigger, so the phase logic must not pick it.</summary>
	protected bool _checkPhaseExclusion( PHASE_TRIGGER_TYPE pTrigger )
	{
		return _getPhase( pTrigger ) == null;
	}

	private ComponentAttackPhaseInfo _getPhase( PHASE_TRIGGER_TYPE pTrigger )
	{
		foreach( ComponentAttackPhaseInfo tPhase in _compPhases )
		{
			if( tPhase.trigger == pTrigger ) return tPhase;
		}
		return null;
	}

	/// <summary>
	/// Replaces the components of the current phase with those of the phase for pTrigger; their
	/// pause state carries over. A trigger no phase has changes nothing.
	/// </summary>
	private void _setComponentPhase( PHASE_TRIGGER_TYPE pTrigger )
	{
		ComponentAttackPhaseInfo tPhase = _getPhase( pTrigger );
		if( tPhase == null ) return;

		bool tPaused = _componentAttacks.Count < 1 || _componentAttacks[0].paused;
		_removeComponentsAttack();
		foreach( ComponentAttackInfo tInfo in tPhase.components )
		{
			CompAttackBase tComp = _addComponentAttack( tInfo );
			if( !tPaused ) tComp.unpause();
		}
		_compPhaseCurrent = tPhase;
		_compPhaseTimer = 0;
		_onSetComponentPhase( pTrigger );
	}

	protected virtual void _onSetComponentPhase( PHASE_TRIGGER_TYPE pPhase ) {}
}
