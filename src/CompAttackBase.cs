using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One attack of an entity, firing on its own timers: shots are _TIMER_BETWEEN_SHOTS apart, and
/// after _shotsPerVolley shots (when that is above 0) it rests _TIMER_BETWEEN_VOLLEYS. Its
/// COMPONENTS_ATTACK decides the pattern of each shot. It starts paused, and optional on/off timers
/// let it fire only part of the time. Procs attached to it swap in another bullet or add a status
/// every so many shots.
/// </summary>
public class CompAttackBase
{
	private const float _SPREAD_STEP = 15f;
	private const float _SPIRAL_STEP = 12f;
	private const float _SPRAY_RANGE = 20f;

	protected TileEntity		_owner;
	protected ModsAttackInfo	_mods;
	protected BulletProp		_bulletProp;
	protected LaserProp			_laserProp;
	protected COMPONENTS_ATTACK	_component;
	protected TileEntity		_target;
	protected TARGET_TYPE		_targetEntityType;
	protected List<ProcBase>	_procs;
	protected Laser				_laser;

	protected float	_customTimeBetweenShots;
	protected float	_customTimeBetweenVolleys;
	protected int	_customBulletsPerShot;
	protected int	_customShotsPerVolley;
	protected float	_timerOff;
	protected float	_timerOn;
	protected int	_id;
	protected int	_targetIndex;
	protected float	_damageMod;
	protected float	_customBulletSize;
	protected int	_penetrate;
	protected bool	_regenMana;

	private bool	_paused;
	private bool	_on;
	private float	_onOffTimer;
	private float	_shotTimer;
	private int		_shotsInVolley;
	private float	_spiralAngle;

	public CompAttackBase( TileEntity pOwner, ModsAttackInfo pMods, BulletProp pBulletProp, float pCustomTimeBetweenShots, float pCustomTimeBetweenVolleys, int pCustomBulletsPerShot, int pCustomShotsPerVolley, int pWeight, float pTimerOff, float pTimerOn, bool pTimerDefaultOn, int pId, LaserProp pLaserProp, int pTargetIndex, float pDamageMod, float pCustomBulletSize, int pPenetrate, bool pRegenMana )
	{
		_owner = pOwner;
		_mods = pMods;
		_bulletProp = pBulletProp;
		_customTimeBetweenShots = pCustomTimeBetweenShots;
		_customTimeBetweenVolleys = pCustomTimeBetweenVolleys;
		_customBulletsPerShot = pCustomBulletsPerShot;
		_customShotsPerVolley = pCustomShotsPerVolley;
		_timerOff = pTimerOff;
		_timerOn = pTimerOn;
		_id = pId;
		_laserProp = pLaserProp;
		_targetIndex = pTargetIndex;
		_damageMod = pDamageMod;
		_customBulletSize = pCustomBulletSize;
		_penetrate = pPenetrate;
		_regenMana = pRegenMana;

		_component = COMPONENTS_ATTACK.COMP_ATTACK_AIMED;
		_targetEntityType = pOwner is Player ? TARGET_TYPE.ENEMY : TARGET_TYPE.PLAYER;
		_procs = new List<ProcBase>();
		_paused = true;
		_on = pTimerDefaultOn || pTimerOff <= 0;
		_onOffTimer = _on ? pTimerOn : pTimerOff;
		_shotTimer = 0;
		_shotsInVolley = 0;
		_spiralAngle = 0;
	}

	/// <summary>The component for pComp, built as TileEntity.addComponentAttack describes.</summary>
	public static CompAttackBase create( COMPONENTS_ATTACK pComp, TileEntity pOwner, ModsAttackInfo pMods, BulletProp pBulletProp, float pCustomTimeBetweenShots, float pCustomTimeBetweenVolleys, int pCustomBulletsPerShot, int pCustomShotsPerVolley, int pWeight, float pTimerOff, float pTimerOn, bool pTimerDefaultOn, int pId, LaserProp pLaserProp, int pTargetIndex, float pDamageMod, float pCustomBulletSize, int pPenetrate, bool pRegenMana )
	{
		CompAttackBase tComp = new CompAttackBase( pOwner, pMods, pBulletProp, pCustomTimeBetweenShots, pCustomTimeBetweenVolleys, pCustomBulletsPerShot, pCustomShotsPerVolley, pWeight, pTimerOff, pTimerOn, pTimerDefaultOn, pId, pLaserProp, pTargetIndex, pDamageMod, pCustomBulletSize, pPenetrate, pRegenMana );
		tComp._component = pComp;
		return tComp;
	}

	public virtual void dispose()
	{
		_endLaser();
		foreach( ProcBase tProc in _procs )
			tProc.dispose();
		_procs = null;
		_owner = null;
		_target = null;
		_mods = null;
		_bulletProp = null;
		_laserProp = null;
	}

	// =========================================================
	//
	// GETS / SETS
	//
	// =========================================================

	public int id				{ get { return _id; } }
	public int targetIndex		{ get { return _targetIndex; } }
	public bool paused			{ get { return _paused; } }

	public void pause()		{ _paused = true; _endLaser(); }
	public void unpause()	{ _paused = false; }

	public void setTarget( TileEntity pTarget )	{ _target = pTarget; }
	public void addProc( ProcBase pProc )			{ _procs.Add( pProc ); }

	protected float _fireRate		{ get { return _mods.fireRate; } }
	protected int _bulletsPerShot	{ get { return _customBulletsPerShot > -1 ? _customBulletsPerShot : _mods.bulletsPerShot; } }
	protected int _shotsPerVolley	{ get { return _customShotsPerVolley > -1 ? _customShotsPerVolley : _mods.shotsPerVolley; } }

	/// <summary>A fire rate of 4 gives 0.6 s; the floor is 0.04 s.</summary>
	protected virtual float _TIMER_BETWEEN_SHOTS
	{
		get
		{
			if( _customTimeBetweenShots > -1 ) return _customTimeBetweenShots;
			return Mathf.Max( 1f - _fireRate * 0.1f, 0.04f );
		}
	}

	/// <summary>A fire rate of 1 gives 2.75 s; the floor is 0.25 s.</summary>
	protected virtual float _TIMER_BETWEEN_VOLLEYS
	{
		get
		{
			if( _customTimeBetweenVolleys > -1 ) return _customTimeBetweenVolleys;
			return Mathf.Max( 3f - _fireRate * 0.25f, 0.25f );
		}
	}

	/// <summary>Without a target of its own an enemy's component aims at the player.</summary>
	protected TileEntity _currentTarget
	{
		get
		{
			if( _target != null && !_target.doDelete ) return _target;
			if( _targetEntityType == TARGET_TYPE.PLAYER ) return World.player;
			return null;
		}
	}

	// =========================================================
	//
	// UPDATE
	//
	// =========================================================

	/// <summary>True when the next update would fire (not paused, timers run out).</summary>
	public bool isReadyToFire( float dt )
	{
		return !_paused && _on && _shotTimer - dt <= 0;
	}

	/// <summary>
	/// Runs the timers; fires when they are due and pFire is set. Without pFire a due shot waits.
	/// Returns true when it fired this frame.
	/// </summary>
	public bool update( float dt, bool pFire = true )
	{
		foreach( ProcBase tProc in _procs )
			tProc.update( dt );

		if( _paused ) return false;

		// A side of the on/off cycle with no duration lasts for good.
		if( ( _on ? _timerOn : _timerOff ) > 0 )
		{
			_onOffTimer -= dt;
			if( _onOffTimer <= 0 )
			{
				_on = !_on;
				_onOffTimer = _on ? _timerOn : _timerOff;
				_shotsInVolley = 0;
			}
		}

		if( _shotTimer > 0 )
			_shotTimer -= dt;

		if( _component == COMPONENTS_ATTACK.COMP_ATTACK_LASER )
			return _updateLaser( pFire && _on );

		if( !_on || _shotTimer > 0 || !pFire || _currentTarget == null )
			return false;

		_shoot( dt );
		return true;
	}

	/// <summary>Fires one shot now and restarts the timers from it.</summary>
	public void fire()
	{
		if( _currentTarget == null ) return;
		_shoot( 0 );
	}

	private void _shoot( float dt )
	{
		_executeShot( dt );

		foreach( ProcBase tProc in _procs )
			tProc.onShot();

		_shotsInVolley++;
		if( _shotsPerVolley > 0 && _shotsInVolley >= _shotsPerVolley )
		{
			_shotsInVolley = 0;
			_shotTimer += _TIMER_BETWEEN_VOLLEYS;
		}
		else
			_shotTimer += _TIMER_BETWEEN_SHOTS;

		// A long pause (or the first shot) must not leave a backlog of shots.
		if( _shotTimer < 0 ) _shotTimer = 0;
	}

	// =========================================================
	//
	// SHOTS
	//
	// =========================================================

	/// <summary>Fires one shot of this component's pattern at its target.</summary>
	protected virtual void _executeShot( float dt )
	{
		float tOffsetX = _owner.projectileSpawnOffsetX;
		float tOffsetY = _owner.projectileSpawnOffsetY;
		float tAngle = _angleToTarget( tOffsetX );
		int tCount = Mathf.Max( 1, _bulletsPerShot );
		BulletProp tProp = _procBulletProp();
		int i;

		switch( _component )
		{
			case COMPONENTS_ATTACK.COMP_ATTACK_SPREAD:
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, tAngle + ( i - ( tCount - 1 ) * 0.5f ) * _SPREAD_STEP, tOffsetX, tOffsetY, _targetEntityType );
				break;

			case COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE:
				float tStart = SolterexCloud.instance.random.getRandomFloat( 0, 360 );
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, tStart + i * 360f / tCount, tOffsetX, tOffsetY, _targetEntityType );
				break;

			case COMPONENTS_ATTACK.COMP_ATTACK_SPIRAL:
				_spiralAngle = ( _spiralAngle + _SPIRAL_STEP ) % 360f;
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, _spiralAngle + i * 360f / tCount, tOffsetX, tOffsetY, _targetEntityType );
				break;

			case COMPONENTS_ATTACK.COMP_ATTACK_SPRAY:
			case COMPONENTS_ATTACK.COMP_ATTACK_SHOTGUN:
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, tAngle + SolterexCloud.instance.random.getRandomFloat( -_SPRAY_RANGE, _SPRAY_RANGE ), tOffsetX, tOffsetY, _targetEntityType );
				break;

			case COMPONENTS_ATTACK.COMP_ATTACK_RANDOM_ANGLE:
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, SolterexCloud.instance.random.getRandomFloat( 0, 360 ), tOffsetX, tOffsetY, _targetEntityType );
				break;

			case COMPONENTS_ATTACK.COMP_ATTACK_TRACER:
				// Leads the target by its velocity over the time a bullet needs to reach it.
				TileEntity tTarget = _currentTarget;
				float tTime = WMMath.distBetweenPoints( tTarget.pos, _owner.pos ) / Mathf.Max( 1, tProp.moveSpeed );
				tAngle = WMMath.angleBetweenPoints( tTarget.pos.x + tTarget.velocity.x * tTime, tTarget.pos.y + tTarget.velocity.y * tTime, _owner.pos.x + tOffsetX, _owner.pos.y );
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, tAngle, tOffsetX, tOffsetY, _targetEntityType );
				break;

			default:
				// AIMED and AIMED_BURST: several bullets per shot fan out 5 degrees apart.
				for( i = 0; i < tCount; ++i )
					_fireBulletAngle( tProp, tAngle + ( i - ( tCount - 1 ) * 0.5f ) * 5f, tOffsetX, tOffsetY, _targetEntityType );
				break;
		}
	}

	private float _angleToTarget( float pOffsetX )
	{
		TileEntity tTarget = _currentTarget;
		if( tTarget == null ) return 0;
		return WMMath.angleBetweenPoints( tTarget.pos.x, tTarget.pos.y, _owner.pos.x + pOffsetX, _owner.pos.y );
	}

	/// <summary>A due bullet proc replaces this shot's bullet, and the proc starts counting again.</summary>
	private BulletProp _procBulletProp()
	{
		foreach( ProcBase tProc in _procs )
		{
			if( tProc.hasBulletReplacement && tProc.doProc )
			{
				tProc.consumeProc();
				return tProc.bulletReplacement;
			}
		}
		return _bulletProp;
	}

	/// <summary>Statuses of due status procs ride on the bullets of this shot.</summary>
	private StatusBase[] _procStatuses()
	{
		List<StatusBase> tList = null;
		foreach( ProcBase tProc in _procs )
		{
			if( tProc.hasStatus && tProc.doProc )
			{
				tProc.consumeProc();
				if( tList == null ) tList = new List<StatusBase>();
				tList.Add( tProc.status.copy() );
			}
		}
		return tList == null ? null : tList.ToArray();
	}

	/// <summary>
	/// Fires from the owner's position. Damage is scaled by this component's mod and the mods'
	/// damage per bullet, size by the custom size and the mods' bullet size.
	/// </summary>
	protected void _fireBulletAngle( BulletProp pProp, float pAngle, float pRelativeOriginX, float pRelativeOriginY, TARGET_TYPE pTargets, float pDamageMod = 1, float pOverrideDamage = -1, float pScale = 1 )
	{
		BulletInfo tInfo = new BulletInfo( _owner, pAngle, _owner.pos.x + pRelativeOriginX, _owner.pos.y, pRelativeOriginY, pTargets, pDamageMod * _damageMod * _mods.damagePerBullet, pOverrideDamage, _target, null, _procStatuses(), pScale * _customBulletSize * _mods.bulletSize, _penetrate, _regenMana );
		_owner._fireBulletManual( pProp, tInfo );
	}

	// =========================================================
	//
	// LASER
	//
	// =========================================================

	/// <summary>The beam stays on while firing at a target and ends when either stops.</summary>
	private bool _updateLaser( bool pFire )
	{
		TileEntity tTarget = _currentTarget;
		if( !pFire || tTarget == null )
		{
			_endLaser();
			return false;
		}
		if( _laser == null )
			_laser = ConstantsEvent.instance.spawnLaser( _owner, tTarget, _targetEntityType, -1, _damageMod * _mods.damagePerBullet, _laserProp, _regenMana, false );
		_laser.setOffset( _owner.laserSpawnOffsetX, _owner.laserSpawnOffsetY );
		_laser.setTarget( tTarget );
		return true;
	}

	private void _endLaser()
	{
		if( _laser == null ) return;
		_laser.doDelete = true;
		_laser = null;
	}
}
