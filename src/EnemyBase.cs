/*
 * Base class for enemies: it tracks health, runs a small state machine (idle, dead, resurrecting,
 * fleeing, knocked back, attached), manages status effects and tints, moves toward targets, and
 * handles death and loot. Damage arrives through _handleInteraction, which lowers health, flashes
 * the sprite and, at zero health, runs _doDeath: the death effect, then the switch to DEAD, then
 * _onDeath for drops, batch counts and status death procs. Each frame the sealed _update ticks the
 * shared timers and then dispatches on _eState to the subclass hooks (_updateEnemy,
 * _updateAttachAction, special death animation), then component attacks, then the base update.
 * Subclasses tune behaviour through the virtual _allow* gates and property hooks rather than by
 * overriding _update. The state, _health/_baseHealth, _statusEffectInfos and _movementSpeedMod are
 * shared across all of these paths.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EnemyBase : TileEntity
{
	/// <summary>
	/// Key of the weighted-random table of laugh sounds, which _getRandomLaugh fills the first time
	/// it finds the table empty.
	/// </summary>
	private const string _RANDOM_LAUGH = "weight_random_laugh";

	private const float _DOT_REFRESH = 0.25f;

	protected const double _BASE_ITEM_DROP = 0.5;
	protected const double _SUB_ITEM_DROP = 0.25;

	/// <summary>
	/// Flee, knockback and attach can start only from IDLE, and resurrection only from DEAD; each
	/// of those methods checks this itself.
	/// </summary>
	private enum _ENEMY_STATE { IDLE, DEAD, RES, FLEE, KNOCKBACK, ATTACHED }

	/// <summary>
	/// Waypoints from the last successful path search, consumed front-first by _smartTrackPoint.
	/// Each y is raised by 8 when the path is built.
	/// </summary>
	protected List<WMPoint> _path;

	/// <summary>
	/// Starts idle at (pX, pY), which is also its tether origin, with full health: the initial
	/// health plus the desecration multiplier per desecration level.
	/// </summary>
	public EnemyBase(float pX, float pY) : base(ENTITY_TYPE.ENEMY, ASSET.NONE, string.Empty, pX, pY)
	{
		_eState = _ENEMY_STATE.IDLE;
		_statusEffectInfos = new List<StatusBase>();
		_path = new List<WMPoint>();
		_origin = new WMPoint(pX, pY);
		_walkTarget = new WMPoint(pX, pY);
		// The (-1,-1) start means the first _smartTrackPoint call always sees a new target tile,
		// unless the target tile is itself (-1,-1).
		_lastTargetTilePos = new WMIntPoint(-1, -1);
		_batchId = string.Empty;
		_movementSpeedMod = 1f;
		_baseScale = 1f;
		// A negative timer lets a path search run on the first tracking call.
		_aStarTimer = -1f;
		_flagUnpauseComponentsOnAggro = true;
		_tintTemporary = new Color(1f, 1f, 1f, 1f);
		// Read from an overridable property; the default of -1 is stored as is.
		_attacksRemaining = _attacksBeforeDeath;
		// Example: initial 5, desecration level 2, multiplier 0 (the default) gives 5 + 2 * 0 = 5.
		_baseHealth = _getInitialHealth() + ConstantsPlayer.instance.gameData.desecration * _desecrationHealthMultiplier;
		_health = _baseHealth;
		_floatSinAmp = _floatHeight * 0.5f;
		// Random start phase in [0, 2π), so floating enemies begin their bob at different points
		// of the sine wave.
		_floatSin = SolterexCloud.instance.random.getRandomFloat(0f, Mathf.PI * 2f);
	}

	public override void dispose()
	{
		// An enemy disposed while in any state but DEAD counts toward ENEMY_MERCY_COUNT.
		switch(_eState)
		{
			case _ENEMY_STATE.DEAD:
				break;
			default:
				ConstantsPlayer.instance.gameData.modifyFlag(FLAG.ENEMY_MERCY_COUNT);
				break;
		}
		
		_player = null;
		_origin = null;
		_walkTarget = null;
		
		// Status effects and batch listeners are released before base.dispose. After this,
		// _statusEffectInfos is null, so no status call may follow.
		_disposeStatusEffects();
		_removeBatchListeners();
		base.dispose();
	}

	protected void _disposeStatusEffects()
	{
		_statusEffectInfos.Clear();
		_statusEffectInfos = null;
	}

	protected override bool _useUniqueIndex
	{
		get{ return true;}
	}

	/// <summary>
	/// Once dead, no entity particles are added, so statuses that land on a corpse add no visuals.
	/// _doDeath also clears the particles present at death.
	/// </summary>
	protected override void _addParticle(PARTICLE_TYPE pParticleType, float pDur = -1, float pRate = -1)
	{
		if(_eState == _ENEMY_STATE.DEAD)
			return;

		base._addParticle(pParticleType, pDur, pRate);
	}

	/// <summary>
	/// Current health. It can drop below zero, and at zero or below further damage is ignored.
	/// </summary>
	protected float _health;
	/// <summary>
	/// Maximum health. It is restored on resurrection and is the basis for the phase thresholds.
	/// </summary>
	protected float _baseHealth;
	/// <summary>
	/// Counts down in scaled dt. While it is positive, hits do not trigger _onHit again.
	/// </summary>
	protected float _hitTimer;
	/// <summary>
	/// Counts down in unscaled time, so the hit flash lasts the same real time under slow motion.
	/// </summary>
	protected float _flashTimer;
	protected float _baseScale;
	private float _fleeTimer;
	private float _resTimer;
	/// <summary>
	/// Any positive value starts a countdown to deletion (see _update).
	/// </summary>
	protected float _disposeTimer;
	private float _floatSin;
	private float _floatSinAmp;

	protected bool _flagSummoned;
	protected bool _facePlayer;
	/// <summary>
	/// When false, _update skips all state logic while the sprite is not visible.
	/// </summary>
	protected bool _activeOffscreen;
	
	private _ENEMY_STATE _eState;
	/// <summary>
	/// Set by the first aggro, so the laugh plays at most once.
	/// </summary>
	protected bool _firstAggro;
	protected bool _flagAggro;
	protected bool _flagUnpauseComponentsOnAggro;
	protected bool _flagHasTemporaryTint;
	
	/// <summary>
	/// Multiplies every tracked speed: 1 normally, 0.5 under ice slow, 0 when rooted.
	/// </summary>
	private float _movementSpeedMod;
	/// <summary>
	/// Cooldown between path searches. It counts down in _update, and a search may run only while
	/// it is negative.
	/// </summary>
	protected float _aStarTimer;

	protected Color _tintTemporary;

	private bool _firstVisible;

	protected WMIntPoint _lastTilePos;
	protected WMIntPoint _lastTargetTilePos;

	protected WMPoint _walkTarget;
	protected WMPoint _origin;

	protected string _batchId;
	
	/// <summary>
	/// 1 means elite (see specialStatusInit). Any value above 0 blocks temporary tints, forces the
	/// elite drop table and the elite death effect, and counts the kill as elite.
	/// </summary>
	protected int _specialStatus;

	protected int _attacksRemaining;

	protected List<StatusBase> _statusEffectInfos;
	
	/// <summary>
	/// Corpses and resurrecting enemies use the drop collision set. The same set is handed to path
	/// finding in _smartTrackPoint.
	/// </summary>
	protected override COLLISION[] _collisionArray()
	{
		switch(_eState)
		{
			case _ENEMY_STATE.DEAD:
			case _ENEMY_STATE.RES:
				return _COLLISION_DROP;
			default:
				return _COLLISION_DEFAULT;	
		}
	}
	
	public float currentHealth{get{return _health;}}

	protected virtual float _getInitialHealth()
	{
		return 5f;
	}
	
	protected virtual float _getHitReset()
	{
		return 0.1f;	
	}
	
	protected virtual float _deathFriction()
	{
		return 25f;	
	}

	protected virtual bool _allowRes()
	{
		return true;
	}
	
	protected virtual bool _allowFlee()
	{
		return true;
	}
	
	protected virtual bool _allowKnockback()
	{
		return true;
	}
	
	protected virtual bool _allowAttach()
	{
		return true;
	}

	protected virtual bool _allowRoot()
	{
		return true;
	}
	
	protected virtual bool _allowSlow()
	{
		return true;
	}
	
	protected virtual bool _allowDrop()
	{
		// Summoned enemies give no loot by default.
		return !_flagSummoned;
	}

	protected virtual bool _allowLeaveCorpse()
	{
		return !_flagSummoned;
	}
	
	protected virtual bool _allowDeath
	{
		get{return true;}
	}
	
	protected virtual bool _allowTinting
	{
		// Only temporary tints check this, so special enemies keep their base tint (for example
		// the elite tint set by addMod).
		get{return _specialStatus <= 0;}
	}
	
	protected virtual bool _doFloat
	{
		get{return false;}
	}
	
	protected virtual float _floatHeight
	{
		get{return 5f;}
	}
	
	protected virtual float _floatRate
	{
		get{return 2f;}
	}

	protected virtual bool _faceMovement()
	{
		return true;	
	}
	
	/// <summary>
	/// A negative value disables tethering. At 0 or above, movement is skipped while the enemy is
	/// outside this range of _origin.
	/// </summary>
	protected virtual float _tetherRange
	{
		get{return -1f;}	
	}
	
	protected virtual bool _allowElite
	{
		get{return true;}	
	}
	
	protected virtual int _attacksBeforeDeath
	{
		get{return -1;}	
	}

	/// <summary>
	/// Health added per desecration level in the constructor.
	/// </summary>
	protected virtual float _desecrationHealthMultiplier
	{
		get{return 0f;}	
	}

	protected virtual bool _isBoss()
	{
		return false;
	}
	
	protected virtual bool _isUnique()
	{
		return false;	
	}

	protected virtual int _lootTier
	{
		get{return 0;}
	}
	
	protected virtual bool _fireDeathBullet
	{
		get{return false;}
	}
	
	protected virtual bool _fireAggroBullet
	{
		get{return false;}
	}

	protected virtual SOUND _deathSound
	{
		get{return SOUND.NONE;}	
	}

	protected virtual float _deathGain
	{
		get{return 0.15f;}	
	}

	protected virtual float _fleeSpeed
	{
		get{return 30f;}
	}
	
	protected virtual DROP_TABLE _dropTable()
	{
		// Example: special status 1 gives ELITE_NO_CUSTOM_DROP at any tier. Otherwise tier 0 gives
		// NORMAL and any other tier gives ELITE.
		if(_specialStatus > 0)
			return DROP_TABLE.ELITE_NO_CUSTOM_DROP;

		return _lootTier == 0 ? DROP_TABLE.NORMAL : DROP_TABLE.ELITE;
	}

	public virtual bool doBossIntroAnimation
	{
		get{return false;}
	}

	private bool _didBossIntro;
	public bool didBossIntroAnimation
	{
		get{return _didBossIntro;}
		set{_didBossIntro = value;}
	}
	
	/// <summary>
	/// Set by the first drop and never reset, not even by res(), so a resurrected enemy killed
	/// again drops nothing.
	/// </summary>
	private bool _hasDropped;
	public virtual float eliteChance()
	{
		return 0.1f;	
	}

	public virtual ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.NONE;
	}

	/// <summary>
	/// Kill counter key. It defaults to the enemy's own type, and subclasses may count under
	/// another type.
	/// </summary>
	protected virtual ENEMY_TYPE _killToCount()
	{
		return enemyType();
	}

	public virtual BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(), ANIM.NONE, -1, -1, true, false, 2f);
	}

	protected virtual float _disposeTimerMax()
	{
		return 1f;
	}

	/// <summary>
	/// An empty id is ignored. Otherwise the id is registered with the gameplay batch count, and
	/// _onDeath later removes it with -1 and clears _batchId.
	/// </summary>
	public void setBatchId(string pId)
	{
		if(pId == string.Empty)
			return;
		_batchId = pId;
		ConstantsGameplay.instance.modifyEnemyBatch(_batchId);
	}
	
	public virtual string textTitle()
	{
		// _doDeathEffect compares against this value: any other title selects the big death sound.
		return "boss_title_empty";	
	}
	
	public virtual string textDesc()
	{
		return "boss_desc_empty";	
	}

	protected virtual Color _tintElite()
	{
		// Keeps the current alpha so the elite tint does not change transparency.
		return new Color(1f, 0.1f, 0.5f, alpha);
	}
	
	public override void specialStatusInit(int pSpecialStatus)
	{
		// Only status 1 gets setup. If elites are not allowed, status 0 is stored so the enemy
		// behaves as a normal one; any other value is stored without setup.
		switch(pSpecialStatus)
		{
			case 1:
				if(_allowElite)
				{
					_buildElite();
				}
				else
				{
					pSpecialStatus = 0;
					Debug.Log("[EnemyBase](specialStatusInit) Failed to create Elite");
				}
				break;
		}

		_specialStatus = pSpecialStatus;
	}

	private float _knockbackAngle;
	private float _knockbackSpeed;
	
	public void setSummoned(bool pBool = true)
	{
		_flagSummoned = pBool;
	}

	/// <summary>
	/// The state is set first, then its side effects are applied. IDLE has no case, so entering it
	/// keeps the collision and targeting flags left by the previous state.
	/// </summary>
	private void _setEState(_ENEMY_STATE pState)
	{
		_eState = pState;
		
		switch(pState)
		{
			case _ENEMY_STATE.RES:
				_doCollision = true;
				_activeOffscreen = true;
				_targetable = true;
				ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1,3), 0f, 0f, 0f, _targetOffsetY());
				// Resurrection finishes in _update after 0.5 to 1 s of this timer.
				_resTimer = SolterexCloud.instance.random.getRandomFloat(0.5f, 1f);
				break;
			case _ENEMY_STATE.DEAD:
				// A corpse is no longer aimed at or hit.
				_targetable = false;
				break;
			case _ENEMY_STATE.FLEE:
				_doCollision = true;
				break;
			case _ENEMY_STATE.KNOCKBACK:
				_doCollision = true;
				break;
			case _ENEMY_STATE.ATTACHED:
				_doCollision = false;
				_targetable = false;
				break;
		}
	}

	public void addMod(ENEMY_MODS pMod, int pMagnitude)
	{
		// Worked example for MOD_ELITE: difficulty 2, desecration 0 adds 60 + 2 * 55 = 170; with
		// desecration above 0 it adds 60 + 2 * 90 = 240. Both mods refill health to the new base.
		switch(pMod)
		{
			case ENEMY_MODS.MOD_ELITE:
				_baseHealth += 60f + ConstantsPlayer.instance.gameData.difficulty * (ConstantsPlayer.instance.gameData.desecration > 0 ? 90 : 55);
				_health = _baseHealth;
				_setTintBase(_tintElite(), true);
				break;
			case ENEMY_MODS.MOD_EXTRA_HP:
				// Below 100 base, magnitude 3 adds 30. At 100 or more it adds magnitude tenths of
				// the base: 200 with magnitude 3 adds 60. The 10f keeps the division fractional.
				if(_baseHealth < 100f)
					_baseHealth += 10 * pMagnitude;
				else
					_baseHealth += _baseHealth * (pMagnitude / 10f);
				_health = _baseHealth;
				break;
		}
	}

	protected virtual bool _offscreenActivityOnDeath
	{
		get{return false;}	
	}
	
	protected override void _handleInteraction(InteractionPacket pData)
	{
		float angle;
		switch(pData.type)
		{
			case INTERACTION.DAMAGE:
			case INTERACTION.DAMAGE_NO_IMPACT:
				// Health already at zero or below (dead or resurrecting) absorbs no further
				// damage.
				if(_health <= 0)
					return;
				angle = pData.data.getFloat("angle");
				// Positive infinity means the damage has no direction, so no directional blood
				// appears. _doDeath then also stops the enemy instead of launching it.
				if(!float.IsPositiveInfinity(angle))
					ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY_SMALL, angle + SolterexCloud.instance.random.getRandomFloat(-3, 3), 1, 0f, 0f, 0f, _targetOffsetY());
				_health -= pData.data.getFloat("dmg");
				_onFlash();
				_onDamage(pData.data.getFloat("dmg"));
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_enemy_hit_attempt1, 1f, true);

				// When _allowDeath is false, health can go negative without a death, and the hit
				// reaction still runs.
				if(_allowDeath && _health <= 0)
				{
					// A "nocount" packet kills without adding to the player's kill count or the
					// enemy kill stats.
					if(!pData.data.getBool("nocount"))
					{
						_player.takeInteraction(InteractionPacket.pass(INTERACTION.KILL_COUNT, "amt", 1));
						
						if       (enemyType() != ENEMY_TYPE.NONE)
							ConstantsPlayer.instance.gameData.incrementEnemyKillCount(_killToCount(), _specialStatus > 0, _isBoss());
					}
					_doDeath(angle);
				}
				else if(pData.type != INTERACTION.DAMAGE_NO_IMPACT && _hitTimer <= 0)
					_onHit();					
			break;
			case INTERACTION.STATUS:
				StatusBase statusEffect = (StatusBase)pData.data.getObject("status");
				_onApplyStatusEffect(statusEffect);
				statusEffect = null;
			break;
			case INTERACTION.KNOCKBACK:
				if(!_allowKnockback())
					return;
				knockback(pData.data.getFloat("angle"), pData.data.getFloat("speed"), pData.data.getFloat("time"));
			break;
		}
	}
	
	protected bool _isVisible()
	{
		if(_sprite == null)
			return false;
		return _sprite.isVisible;
	}

	protected bool _smartTrackPlayer(float dt, float pSpeed)
	{
		return _smartTrackPoint(dt, _player.pos, pSpeed);
	}

	/// <summary>
	/// Builds a new path only when the target has moved to another tile (32 units per tile) and the
	/// search cooldown has run out. _lastTargetTilePos is updated even if the search fails, so no
	/// retry happens until the target changes tile. On success, waypoints are raised 8 in y and the
	/// cooldown becomes 1 to 1.5 s. The method returns true only when the last waypoint is reached,
	/// or, with no path, when the target itself is reached directly.
	/// </summary>
	protected bool _smartTrackPoint(float dt, WMPoint pPoint, float pSpeed)
	{
		WMIntPoint targetTilePos = new WMIntPoint(pPoint.x * 0.03125f, pPoint.y * 0.03125f);
		if(!targetTilePos.equals(_lastTargetTilePos))
		{
				if(_aStarTimer < 0)
				{
					_lastTargetTilePos = targetTilePos;
					if(_collisionMap.findPathToTarget(_pos, pPoint, _path, _collisionArray()) > -1)
					{
						for(int i = 0; i < _path.Count; ++i)
							_path[i].y += 8f;
						_aStarTimer = SolterexCloud.instance.random.getRandomFloat(1, 1.5f);
					}
				}
		}
		if(_path.Count > 0)
		{
			if(_dumbTrackPoint(dt, _path[0], pSpeed))
			{
				_path.RemoveAt(0);
				return _path.Count < 1 ? true : false;
			}
			return false;
		}
		else
		{
			// With no path, the cooldown is reset so the next tile change can search at once.
			// Until then the enemy moves straight at the target.
			_aStarTimer = -1;
			return _dumbTrackPoint(dt, pPoint, pSpeed);
		}
	}
	
	protected bool _dumbTrackPlayer(float dt, float pSpeed, float pOffsetAngle = 0)
	{
		return _dumbTrackPoint(dt, _player.pos, pSpeed, pOffsetAngle);	
	}
	
	protected bool _dumbTrackPoint(float dt, WMPoint pPoint, float pSpeed, float pOffsetAngle = 0)
	{
		// Arrival means the Manhattan distance is below one frame of travel. Example: speed 40,
		// mod 1, dt 0.05 gives 2 units, so a distance of 1.5 counts as arrived and the velocity is
		// zeroed. The method only sets velocity; the position moves in the base update.
		if(WMMath.manhattanDistance(_pos, pPoint) < _getModifiedSpeed(pSpeed) * dt)
		{
			_velocity.to(0,0,0);
			return true;
		}
		else
			_trackAngle(dt, WMMath.angleBetweenPoints(pPoint, _pos), pSpeed, pOffsetAngle);

		return false;
	}

	protected void _trackAngle(float dt, float pAngle, float pSpeed, float pOffsetAngle = 0)
	{
		// Unit vector rotated to the angle, then scaled by speed and the modifier. A root (mod 0)
		// therefore yields zero velocity.
		_velocity.to(1,0,0);
		_velocity.rotateTo(pAngle + pOffsetAngle);
		_velocity.multiply(pSpeed * _movementSpeedMod);
	}

	protected float _getModifiedSpeed(float pSpeed)
	{
		return _movementSpeedMod * pSpeed;	
	}
	
	protected virtual void _doDeath(float pAngle = float.PositiveInfinity)
	{
		// With a known hit angle the corpse is launched along it at 15 to 40 units. DEAD friction
		// in _update then slows it down.
		if(!float.IsPositiveInfinity(pAngle))
		{
			_velocity.to(1,0,0);
			_velocity.rotateTo(pAngle);
			_velocity.multiply(SolterexCloud.instance.random.getRandomFloat(15f, 40f));
		}
		else
			_velocity.to(0f, 0f, 0f);

		// The order matters: attacks pause and the effect plays while the enemy is still alive.
		// Then DEAD makes it untargetable, its particles are cleared, and only then does _onDeath
		// handle drops and procs.
		_pauseAllComponentAttacks();
		
		_doDeathEffect(pAngle);
		_setEState(_ENEMY_STATE.DEAD);
		_particles.Clear();
		_onDeath();
	}

	protected virtual void _doDeathEffect(float pAngle = float.PositiveInfinity)
	{
		// Sound priority: elite, then a custom _deathSound, then any titled enemy, then the
		// generic death clip. Blood splats always follow.
		if(_specialStatus > 0)
		{
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_elite_death, 1f, false, false, false, 1f);
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.EXPLOSION_SMALL_GENERIC, float.NegativeInfinity, 1, 0f, 0f, 0f, _targetOffsetY());
		}
		else if(_deathSound != SOUND.NONE)
			SolterexCloud.instance.sound.playClip(_deathSound, _deathGain, false, false, false, 1f);
		else if(textTitle() != "boss_title_empty")
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_enemy_die_big, 0.5f, false, false, false, 1f);
		else
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_enemy_die_attempt2, 0.6f, true);
		
		ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(2,7), 0f, 0f, 0f, _targetOffsetY());
		if(!float.IsPositiveInfinity(pAngle))
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, pAngle, SolterexCloud.instance.random.getRandomInt(1,3), 0f, 0f, 0f, _targetOffsetY());
	}

	protected void _dealDamageToPlayer(float pAmt = 1, float pAngle = float.NegativeInfinity)
	{
		// Negative infinity means no angle was given, so the angle is taken from the player's
		// direction.
		if(pAngle == float.NegativeInfinity)
			pAngle = _calcPlayerAngle();
		_dealDamageToEntity(_player, pAmt, pAngle, false);
	}

	protected sealed override void _update(float dt)
	{
		// While the player is inactive, every enemy is frozen: no timers, no states and no
		// movement.
		if(!_player.isActive)
			return;

		if(_aStarTimer > 0)
			_aStarTimer -= dt;

		if(_hitTimer > 0)
		{
			_hitTimer -= dt;
			if(_hitTimer <= 0)
				_onHitComplete();
		}

		if(_flashTimer > 0)
		{
			_flashTimer -= TimeKeeper.instance.deltaTimeUnscaled;
			// The flash ends once the remaining time is within one unscaled frame, which restores
			// the tint up to a frame early.
			if(_flashTimer <= TimeKeeper.instance.deltaTimeUnscaled)
				_flashComplete();
		}
		
		
		if(_disposeTimer > 0)
		{
			_disposeTimer -= dt;
			// On expiry, _onDispose runs and the enemy is flagged for deletion. The early return
			// skips all further logic for this frame.
			if(_disposeTimer < 0)
			{
				_onDispose();
				doDelete = true;	
				return;
			}
		}
			
		if(!_firstVisible && _isVisible())
		{
			_firstVisible = true;
			_onFirstVisible();
		}
		
		// Enemies that are offscreen and not active offscreen do nothing except let a flee run
		// out. The return also skips the base update, so they do not move.
		if(!_activeOffscreen && !_isVisible())
		{
			if(_eState == _ENEMY_STATE.FLEE)
			{
				_fleeTimer -= dt;
				if(_fleeTimer < 0)
				{
					_velocity.to(0f, 0f, 0f);
					_setEState(_ENEMY_STATE.IDLE);
				}
			}
			return;
		}


		// Reset every frame. A subclass must set it inside _updateEnemy for _updateFacing to turn
		// toward the player.
		_facePlayer = false;
		
		switch(_eState)
		{
			case _ENEMY_STATE.IDLE:
				_updateEnemy(dt);
				_updateFacing();
				_updateStatusEffects(dt);
				break;
			case _ENEMY_STATE.DEAD:
				_updateSpecialDeathAnimation(dt);
				// Example: speed 30, friction 25, dt 0.1 gives 27.5. Once less than one frame of
				// friction is left, the corpse stops, and offscreen activity falls back to
				// _offscreenActivityOnDeath (false by default).
				if(_deathFriction() > 0 && _velocity.length > _deathFriction() * dt)
					_velocity.length -= _deathFriction() * dt;
				else
				{
					_activeOffscreen = _offscreenActivityOnDeath;
					_velocity.to(0,0,0);
				}
				break;
			case _ENEMY_STATE.RES:
				_resTimer -= dt;
				if(_resTimer < 0)
				{
					// Resurrection refills health to the full base only here, when the timer
					// expires.
					_health = _baseHealth;
					_setEState(_ENEMY_STATE.IDLE);
					ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 1, 0f, 0f, 0f, _targetOffsetY());
					_onRes();
				}
				break;
			case _ENEMY_STATE.FLEE:
				_velocity.to(1,0,0);
				// Moves directly away from the player at _fleeSpeed. The flee returns to IDLE when
				// _fleeTimer drops below zero.
				_velocity.rotateTo(_calcPlayerAngle() + 180);
				_velocity.normalizeTo(_fleeSpeed);
				_updateFacing();
				_updateStatusEffects(dt);
				_fleeTimer -= dt;
				if(_fleeTimer < 0)
					_setEState(_ENEMY_STATE.IDLE);
				break;
			case _ENEMY_STATE.KNOCKBACK:
				// The knockback velocity is reapplied every frame. The state ends only through the
				// tween callback _onKnockbackComplete.
				_velocity.to(_knockbackSpeed, 0,0);
				_velocity.rotateTo(_knockbackAngle);
				_updateStatusEffects(dt);
				break;
			case _ENEMY_STATE.ATTACHED:
				// An attached enemy is pinned to the player's position, one z step behind the
				// player.
				_pos.to(_player.x, _player.y + _player.offsetY, _player.z - 1);
				_updateAttachAction(dt);
				break;
		}
		
		// Runs in every state that reaches this point, including DEAD. _doDeath pauses component
		// attacks first.
		_runComponentAttacks(dt, true);

		base._update(dt);
	}

	protected virtual void _updateStatusEffects(float dt)
	{
		if(_eState == _ENEMY_STATE.DEAD || _eState == _ENEMY_STATE.RES)
			return;
		
		// Runs backwards so RemoveAt does not skip the next entry. An expired or flagged effect is
		// removed on the pass after it ends, and _onEndStatusEffect runs first.
		int index = _statusEffectInfos.Count;
		while(index-->0)
		{
			StatusBase effect = _statusEffectInfos[index];
			if(effect.doDelete || effect.durationRemaining <= 0)
			{
				_onEndStatusEffect(effect);
				_statusEffectInfos.RemoveAt(index);
				effect = null;
			}
			else
			{
				effect.durationRemaining -= dt;
				effect.tickTimer -= dt;
				switch(effect.type)
				{
					case STATUS_TYPE.DOT_ENTROPY:
						if(effect.tickTimer <= 0)
						{
							effect.tickTimer = effect.TICK_TIME;
							// Entropy damage scales with player stats: magnitude * entropy boost *
							// (damage * 0.8) * low-health mod. Example: 1 * 1.5 * (2 * 0.8) * 1 =
							// 2.4 per tick.
							_dealDamageToEntity(this, effect.magnitudePerTick * (ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.BOOST_ENTROPY) * (ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * 0.8f) * ConstantsPlayer.instance.gameData.getLowHealthPowerMod()));
						}
						break;
					case STATUS_TYPE.DOT_FIRE:
						if(effect.tickTimer <= 0)
						{
							effect.tickTimer = effect.TICK_TIME;
							_dealDamageToEntity(this, effect.magnitudePerTick);
						}
						break;
					case STATUS_TYPE.DOT_PLAGUE:
					case STATUS_TYPE.DOT_PLAGUE_WEAK:
						if(effect.tickTimer <= 0)
						{
							effect.tickTimer = effect.TICK_TIME;
							_dealDamageToEntity(this, effect.magnitudePerTick);
						}
						break;
				}
				effect = null;
			}
		}
	}
	
	protected bool _doDropAfterSpecialDeath;
	protected float _specialDeathDuration;
	protected bool _specialDeathComplete;
	/// <summary>
	/// Uses the scaled frame delta, not dt. A subclass sets _specialDeathDuration, and may set
	/// _doDropAfterSpecialDeath, before death. The drop is then delayed until the animation ends,
	/// and the completion step runs only once.
	/// </summary>
	protected virtual void _updateSpecialDeathAnimation(float dt)
	{
		if(_specialDeathDuration > 0)
		{
			_doSpecialDeathAnimation(TimeKeeper.instance.deltaTimeScaled);
			_specialDeathDuration -= TimeKeeper.instance.deltaTimeScaled;
		}
		else if(!_specialDeathComplete)
		{
			_specialDeathComplete = true;
			if(_doDropAfterSpecialDeath)
			{
				_doDropAfterSpecialDeath = false;
				_doSpawnDrop(false);
			}
		}
	}

	protected virtual void _doSpecialDeathAnimation(float dt)
	{
	}
	
	protected virtual void _onDispose()
	{
	}

	protected virtual void _updateAttachAction(float dt)
	{
		
	}

	protected virtual void _updateEnemy(float dt)
	{
		if(_doFloat)
		{
			_floatSin += _floatRate * dt;
			// offsetY moves between -2 - 2 * amp and -2. Example: float height 5 gives amp 2.5, so
			// the enemy bobs between -7 and -2.
			offsetY = -2 - _floatSinAmp + Mathf.Sin(_floatSin) *  _floatSinAmp;
		}
	}

	protected virtual void _onFirstVisible()
	{
		
	}

	public override void updatePositionFromVelocity(float dt)
	{
		if(_tetherRange >= 0)
		{
			// When tethered and outside the range around _origin, the velocity is not applied this
			// frame.
			if(!_quickIsPointInRange(_origin, _tetherRange))
				return;
		}
		
		base.updatePositionFromVelocity(dt);
	}

	/// <summary>
	/// Thresholds are tested from lowest (25%) to highest (75%). The first match wins, and `matched`
	/// blocks the higher ones. If the current phase already equals a threshold, the method returns
	/// there, so a lower phase is never replaced by a higher one. Example: base 100, health 30
	/// gives THIRD_BOTTOM (30 &lt;= 33), not QUARTER_BOTTOM (30 &gt; 25).
	/// </summary>
	protected override PHASE_TRIGGER_TYPE _runComponentPhaseChangeLogic(float dt)
	{
		// Starts from the current phase's trigger, so it is returned unchanged when no threshold
		// matches or each is excluded.
		PHASE_TRIGGER_TYPE trigger = _compPhaseCurrent.trigger;
		bool matched = false;
		
		if(!_checkPhaseExclusion(PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_QUARTER_BOTTOM))
		{
			if(_health <= _baseHealth * 0.25)
			{
				trigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_QUARTER_BOTTOM;
				matched = true;
			}
		}

		if(_compPhaseCurrent.trigger == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_QUARTER_BOTTOM)
			return trigger;
		
		if(!matched && !_checkPhaseExclusion(PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_BOTTOM))
		{
			if(_health <= _baseHealth * 0.33)
			{
				trigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_BOTTOM;
				matched = true;
			}
		}

		if(_compPhaseCurrent.trigger == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_BOTTOM)
			return trigger;
		
		if(!matched && !_checkPhaseExclusion(PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF))
		{
			if(_health <= _baseHealth * 0.5)
			{
				trigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF;
				matched = true;
			}
		}

		if(_compPhaseCurrent.trigger == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF)
			return trigger;

		if(!matched && !_checkPhaseExclusion(PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_TOP))
		{
			if(_health <= _baseHealth * 0.66)
			{
				trigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_TOP;
				matched = true;
			}
		}

		if(_compPhaseCurrent.trigger == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_TOP)
			return trigger;
		
		if(!matched && !_checkPhaseExclusion(PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_QUARTER_TOP))
		{
			if(_health <= _baseHealth * 0.75)
			{
				trigger = PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_QUARTER_TOP;
				matched = true;
			}
		}

		return trigger;
	}

	public virtual void removeStatusEffectByType(STATUS_TYPE pType)
	{
		// Backwards loop, so removal during iteration is safe. Each removed effect runs its end
		// callback at once.
		for(int i = _statusEffectInfos.Count-1; i >= 0; --i)
		{
			if(_statusEffectInfos[i].type == pType)
			{
				_onEndStatusEffect(_statusEffectInfos[i]);
				_statusEffectInfos.RemoveAt(i);
			}
		}
	}

	public virtual void removeAllStatusEffects()
	{
		// Effects are only flagged here. The next _updateStatusEffects pass removes them and calls
		// _onEndStatusEffect for each.
		for(int i = _statusEffectInfos.Count-1; i >= 0; --i)
		{
			_onEndStatusEffect(_statusEffectInfos[i]);
			_statusEffectInfos[i].doDelete = true;
		}
	}

	protected virtual void _onApplyStatusEffect(StatusBase pStatus)
	{
		// A corpse does not keep statuses, but a status with a death proc still triggers it, for
		// example a plague burst.
		if(_eState == _ENEMY_STATE.DEAD)
		{
			if(pStatus.deathProc != DEATH_PROC.NONE)
				_doStatusEffectDeathProc(pStatus.deathProc);
			return;
		}
		
		bool combined = false;
		// The first existing effect that accepts the merge absorbs the new one; otherwise the new
		// one is added. The type setup below runs in both cases, and an early return still leaves
		// the status stored.
		foreach(StatusBase existing in _statusEffectInfos)
		{
			combined = existing.combineStatus(pStatus);
			if(combined)
				break;
		}
		
		if(!combined)
			_statusEffectInfos.Add(pStatus);

		switch(pStatus.type)
		{
			case STATUS_TYPE.FEAR:
				if(!_allowFlee())
					return;
				ConstantsPlayer.instance.gameData.incrementEnemyFearCount();
				// flee() acts only from IDLE, but the fear count and particle are applied anyway.
				flee(pStatus.durationRemaining);
				_addParticle(ConstantsPlayer.instance.gameData.getFirstDropForSlot(CHARACTER_SLOT.COSMETIC) == ITEM.COSMETIC_PUMPKIN ? PARTICLE_TYPE.PUMPKIN_HEAD : PARTICLE_TYPE.BLOCK_ORANGE_3x3);

				// With this ability, fear also adds an entropy DOT of the same duration, through a
				// recursive call.
				if(ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassiveFearCausesEntropy>())
					_onApplyStatusEffect(new StatusBase(STATUS_TYPE.DOT_ENTROPY, pStatus.durationRemaining, pStatus.durationRemaining, DEATH_PROC.NONE, 1f, 0f, 0.5f, false));
			break;
			case STATUS_TYPE.DOT_ENTROPY:
				_addParticle(PARTICLE_TYPE.ENTROPY_DOT);
				_setTintTemporary(0.3019608f, 0.3019608f, 0.3019608f, 1f);
			break;
			case STATUS_TYPE.DOT_PLAGUE:
			case STATUS_TYPE.DOT_PLAGUE_WEAK:
				_addParticle(PARTICLE_TYPE.PLAGUE_DOT);
				_setTintTemporary(0.3019608f, 0.3019608f, 0.3019608f, 1f);
			break;
			case STATUS_TYPE.SLOW_ICE:
				if(!_allowSlow())
					return;
				_movementSpeedMod = 0.5f;
				// A slow halves movement and runs this enemy at 0.8 time scale. Both are reset to
				// 1 when the effect ends.
				_timeScale = 0.8f;
				_addParticle(PARTICLE_TYPE.ICE_SLOW);
				_setTintTemporary(0.023529412f, 0.8901961f, 0.9019608f, 1f);
				if(ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerEmpoweredIce>())
				{
					pStatus.durationTotal = pStatus.durationOriginal;
					// The empowered-ice ability doubles the original duration: an original of 2 s
					// sets total and remaining to 4 s.
					pStatus.durationRemaining = pStatus.durationTotal = pStatus.durationTotal * 2;
				}
			break;
			case STATUS_TYPE.ROOT_ICE:
				if(!_allowRoot())
					return;	
				_movementSpeedMod = 0f;
				_addParticle(PARTICLE_TYPE.ICE_ROOT);
				_setTintTemporary(0.3f, 0.3f, 1f, 1f);
				if(ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerEmpoweredIce>())
				{
					pStatus.durationTotal = pStatus.durationOriginal;
					pStatus.durationRemaining = pStatus.durationTotal = pStatus.durationTotal * 2;
				}
			break;
			case STATUS_TYPE.KNOCKBACK:
				if(!_allowKnockback())
					return;
				// Pushes directly away from the player at magnitude * 20 (magnitude 2 gives 40)
				// for 0.6 s.
				knockback(_calcPlayerAngle() + 180, pStatus.magnitude * 20f, 0.6f);
			break;
		}
	}
	
	protected virtual void _onEndStatusEffect(StatusBase pStatus)
	{
		// Undoes the matching setup from _onApplyStatusEffect. Every ending effect clears the
		// temporary tint back to the base tint.
		switch(pStatus.type)
		{
			case STATUS_TYPE.FEAR:
				_removeParticle(PARTICLE_TYPE.PUMPKIN_HEAD);
				_removeParticle(PARTICLE_TYPE.BLOCK_ORANGE_3x3);
				_clearTintTemporary();
			break;
			case STATUS_TYPE.DOT_ENTROPY:
				_removeParticle(PARTICLE_TYPE.ENTROPY_DOT);
				_clearTintTemporary();
			break;
			case STATUS_TYPE.DOT_PLAGUE:
			case STATUS_TYPE.DOT_PLAGUE_WEAK:
				_removeParticle(PARTICLE_TYPE.PLAGUE_DOT);
				_clearTintTemporary();
			break;
			case STATUS_TYPE.SLOW_ICE:
				_movementSpeedMod = 1;
				_timeScale = 1;
				_removeParticle(PARTICLE_TYPE.ICE_SLOW);
				_clearTintTemporary();
			break;
			case STATUS_TYPE.ROOT_ICE:
				_movementSpeedMod = 1;
				_removeParticle(PARTICLE_TYPE.ICE_ROOT);
				_clearTintTemporary();
			break;
		}
	}

	protected virtual void _onAggro()
	{
		// Components unpause, and the aggro bullet fires, only when aggro starts, not on repeated
		// calls.
		if(!_flagAggro && _flagUnpauseComponentsOnAggro)
		{
			_unpauseAllComponentAttacks();
			if(_fireAggroBullet)
				_doFireAggroBullet();
		}
		_flagAggro = true;
		
		_playAggroLaughSfx();
	}

	protected virtual void _doFireDeathBullet(BulletProp pProp = null)
	{
		_fireBulletAtTarget(pProp == null ? ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.enemyGreenPulseSlow : ConstantsBullet.enemyGreenPulseSlow : pProp, _player, 0f, -28f, TARGET_TYPE.PLAYER);
	}
	
	protected virtual void _doFireAggroBullet(BulletProp pProp = null)
	{
		_fireBulletAtTarget(pProp == null ? ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.enemyGreenPulseSlow : ConstantsBullet.enemyGreenPulseSlow : pProp, _player, 0f, -28f, TARGET_TYPE.PLAYER);
	}

	/// <summary>
	/// -999 means aim at the player. Example: 3 bullets gives an arc of 90 + 24 = 114 and a step of
	/// 57, so the shots go to center - 57, center and center + 57.
	/// </summary>
	protected virtual void _doFireLazySpread(int pBullets = 3, BulletProp pProp = null, float pAngleCenter = -999, TARGET_TYPE pTargetType = TARGET_TYPE.PLAYER)
	{
		if(pBullets == 1)
			Debug.Log("[EnemyBase](_doFireLazySpread) Error : Can't spreadshot 1 or less bullets.");
		
		float angleCenter = pAngleCenter == -999 ? _calcPlayerAngle() : pAngleCenter;
		float arc = 90 + pBullets * 8;
		float step = arc / (pBullets-1);
		
		for(int i = 0; i < pBullets; ++i)
			_fireBulletAngle(pProp == null ? ConstantsPlayer.instance.gameData.desecration > 0 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenPulseSlow : pProp, angleCenter - arc * 0.5f + step * i, projectileSpawnOffsetX, projectileSpawnOffsetY, pTargetType);
	}

	protected virtual void _playAggroLaughSfx()
	{
		if(!_firstAggro)
		{
			_firstAggro = true;
			// Only elites and unique enemies laugh, and each at most once.
			if(_specialStatus > 0 || _isUnique())
				SolterexCloud.instance.sound.playClip(_getRandomLaugh(), 0.35f, true);
		}
	}
	
	protected SOUND _getRandomLaugh()
	{
		// Lazily fills 14 equal weights into the shared table, so each laugh has the same chance.
		if(SolterexCloud.instance.random.getWeightSize(_RANDOM_LAUGH) < 1)
		{
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_1, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_2, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_3, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_4, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_5, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_6, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_7, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_8, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_9, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_10, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_11, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_12, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_13, 1, _RANDOM_LAUGH);
			SolterexCloud.instance.random.addWeight(SOUND.deathstate_VO_randomlaughs_14, 1, _RANDOM_LAUGH);
		}
		return SolterexCloud.instance.random.getWeight<SOUND>(_RANDOM_LAUGH);
	}
	
	protected virtual void _onDeaggro()
	{
		// Pauses attacks. The next _onAggro sees _flagAggro false and unpauses them again.
		_pauseAllComponentAttacks();
		_flagAggro = false;
	}

	protected virtual void _onDeath()
	{
		// Skipped when the drop is deferred to the end of the special death animation.
		if(!_doDropAfterSpecialDeath)
			_doSpawnDrop(false);

		// Enemies that leave no corpse start the deletion countdown, 1 s by default.
		if(!_allowLeaveCorpse())
			_disposeTimer = _disposeTimerMax();
		
		// The batch is decremented once and the id cleared, so a later death cannot decrement it
		// again.
		if(_batchId != string.Empty)
		{
			ConstantsGameplay.instance.modifyEnemyBatch(_batchId, -1);
			_batchId = string.Empty;
		}

		if(_fireDeathBullet)
			_doFireDeathBullet();

		_clearTintTemporary();
		
		// Each status still held fires its death proc, from the newest to the oldest.
		for(int i = _statusEffectInfos.Count-1; i >= 0; --i)
			_doStatusEffectDeathProc(_statusEffectInfos[i].deathProc);
	}
	
	protected virtual void _doStatusEffectDeathProc(DEATH_PROC pProc)
	{
		switch(pProc)
		{
			case DEATH_PROC.EXPLODE_PLAGUE:
				float angleStep = 60;
				float angle = 0;
				// 360 / 60 gives 6 bullets, at 60, 120 and so on up to 360 degrees. The damage is
				// max(1, damage * plague boost - 1): 2 * 1.5 - 1 gives 2.
				for(int i = 0; i < 360/angleStep; ++i)
				{
					angle += angleStep;
					_fireBulletAngle(ConstantsPlayer.instance.gameData.hasAbility<AbilityDataPassivePlayerPlagueVirulent>() ? ConstantsBullet.playerPlagueVirulentDeathProc : ConstantsBullet.playerPlagueDeathProc, angle, 0f, 0f, TARGET_TYPE.ENEMY, 1f, Math.Max(1,ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.DAMAGE) * ConstantsPlayer.instance.gameData.getStatValue(CHARACTER_STAT.BOOST_PLAGUE) - 1));
				}
				break;
		}
	}

	protected virtual void _doSpawnDrop(bool pTrace = false)
	{
		// At most one drop per enemy. pTrace logs the reason a drop was refused.
		if(!_allowDrop() || _hasDropped)
		{
			if(pTrace)
				Debug.Log("NO DROP ALLOWED: " + _allowDrop() + " " + _hasDropped);
			return;
		}
		ConstantsEvent.instance.spawnDrop(_pos.x, _pos.y, _dropTable(), _uniqueIndex, pTrace);
		_hasDropped = true;
	}

	public void res()
	{
		if(!_allowRes())
			return;
		
		switch(_eState)
		{
			case _ENEMY_STATE.DEAD:
				// Only a dead enemy can rise. It counts toward Player.enemiesRezzedByPotion and
				// gets full health after the RES timer in _update.
				Player.enemiesRezzedByPotion++;
				_setEState(_ENEMY_STATE.RES);
				break;
		}
	}
	
	protected void _fastRes()
	{
		// Returns to IDLE at once without restoring health or playing the resurrection effects.
		_setEState(_ENEMY_STATE.IDLE);
	}
	
	public void flee(float pDuration = -1)
	{
		if(!_allowFlee())
			return;

		switch(_eState)
		{
			case _ENEMY_STATE.IDLE:
				// -1 means the default duration of 2 s.
				_fleeTimer = pDuration == -1 ? 2 : pDuration;
				_setEState(_ENEMY_STATE.FLEE);
				_onFlee();
				break;
		}
	}
	
	public void knockback(float pAngle = 0, float pSpeed = 60, float pTime = 0.8f)
	{
		if(!_allowKnockback())
			return;
		
		switch(_eState)
		{
			case _ENEMY_STATE.IDLE:
				_setEState(_ENEMY_STATE.KNOCKBACK);
				_onKnockback();
				_velocity.to(pSpeed, 0,0);
				_velocity.rotateTo(pAngle);
				_knockbackAngle = pAngle;
				_knockbackSpeed = pSpeed;
				
				// A hop: up to offsetY -15 over half the time, then back over the other half to
				// the offsetY captured at this call. Completion returns the enemy to IDLE.
				_tween.tween(this, pTime * 0.5f, new Dictionary<string, float>{{"offsetY", -15f}}, true, EASE.EASE_OUT, 0, "kb");
				_tween.tween(this, pTime * 0.5f, new Dictionary<string, float>{{"offsetY", offsetY}}, false, EASE.EASE_IN, 0, "kb").onComplete(_onKnockbackComplete);
				break;
		}
	}
	
	public void attach()
	{
		// Attaching starts only from IDLE. The ATTACHED state turns off collision and targeting.
		if(!_allowAttach())
			return;
		
		switch(_eState)
		{
			case _ENEMY_STATE.IDLE:
				_setEState(_ENEMY_STATE.ATTACHED);
				break;
		}
	}

	public bool isRessurecting()
	{
		// True during the RES wait: the timer is still running and health has not been restored
		// yet.
		if(_resTimer > 0 && _health <= 0)	
			return true;
		return false;
	}
	
	protected virtual void _onKnockback()
	{
		
	}
	
	protected virtual void _onKnockbackComplete()
	{
		if(_eState == _ENEMY_STATE.KNOCKBACK)
			_setEState(_ENEMY_STATE.IDLE);
	}
	
	protected virtual void _onFlee()
	{
		
	}
	
	protected virtual void _onRes()
	{
		
	}

	protected virtual void _onHit()
	{
		_hitTimer = _getHitReset();
	}
	
	protected virtual void _onDamage(float pAmt = 0)
	{
	}
	
	private void _onFlash()
	{
		// Darkens the current tint (temporary if set, else base) to 25% for 0.08 s of real time,
		// keeping alpha. Example: (1, 0.1, 0.5) becomes (0.25, 0.025, 0.125).
		if(_flagHasTemporaryTint)
			setColor(_tintTemporary.r * 0.25f, _tintTemporary.g * 0.25f, _tintTemporary.b * 0.25f, alpha);
		else
			setColor(_tintBase.r * 0.25f, _tintBase.g * 0.25f, _tintBase.b * 0.25f, alpha);
		
		_flashTimer = 0.08f;
	}
	
	private void _flashComplete()
	{
		if(_flagHasTemporaryTint)
			setColor(_tintTemporary.r, _tintTemporary.g, _tintTemporary.b, alpha);
		else
			setColor(_tintBase.r, _tintBase.g, _tintBase.b, alpha);
		
		_onFlashComplete();
	}
	
	protected virtual void _setTintTemporary(float r, float g, float b, float a = 1)
	{
		// Blocked for special enemies and corpses. A new temporary tint replaces any earlier one.
		if(!_allowTinting)
			return;

		if(_eState == _ENEMY_STATE.DEAD)
			return;
		
		_flagHasTemporaryTint = true;
		_tintTemporary.r = r;
		_tintTemporary.g = g;
		_tintTemporary.b = b;
		_tintTemporary.a = a;
		setColor(_tintTemporary.r, _tintTemporary.g, _tintTemporary.b, _tintTemporary.a);

	}
	
	protected virtual void _clearTintTemporary()
	{
		if(!_flagHasTemporaryTint)
			return;
		
		_flagHasTemporaryTint = false;
		_tintTemporary.r = 1f;
		_tintTemporary.g = 1f;
		_tintTemporary.b = 1f;
		_tintTemporary.a = 1f;
		// Restores the full base tint, alpha included.
		setColor(_tintBase.r, _tintBase.g, _tintBase.b, _tintBase.a);
	}
	
	protected virtual void _onFlashComplete()
	{
	}

	protected virtual void _onHitComplete()
	{
		
	}

	protected void _pickRandomFacing()
	{
		// Mirrors the enemy in half of cases, drawing from the "levelgen" random stream.
		if(SolterexCloud.instance.random.random("levelgen") >= 0.5f)
		{
			scaleX = _baseScale * -1f;
		}		
	}
	
	protected void _updateFacing()
	{
		// Scale is positive when the target (the player, or the direction of motion) is to the
		// left. Zero x velocity keeps the current facing.
		if(!_faceMovement())
			return;

		if(_facePlayer)
		{
			if(_player.pos.x < _pos.x)
			{
				scaleX = _baseScale * 1f;
			}
			else
			{
				scaleX = _baseScale * -1f;
			}
		}
		else
		{
			if(_velocity.x < 0)
				scaleX = _baseScale * 1f;
			else if(_velocity.x > 0)
				scaleX = _baseScale * -1f;
		}
	}
	
	private void _grabPlayer()
	{
	}

	public virtual OverlayParams zoomParams()
	{
		return new OverlayParams
		(
			-999,
			-999,
			1,
			-999,
			-999,
			-999,
			-999,
			1,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			TINT_TYPE.IGNORE,
			TINT_TYPE.IGNORE,
			-999,
			-999,
			-999,
			-999,
			PARAM_BOOL.IGNORE,
			PARAM_BOOL.IGNORE,
			-999,
			-999,
			-999,
			-999,
			-999,
			string.Empty,
			PARAM_BOOL.IGNORE,
			PARAM_BOOL.IGNORE,
			PARAM_BOOL.IGNORE,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			-999,
			PARAM_BOOL.IGNORE,
			PARAM_BOOL.IGNORE,
			-999,
			-999,
			OVERLAY_TYPE.NONE,
			-999,
			-999,
			-999
		);
	}
	
	#region generic handler methods
	
	protected void _addBatchListeners()
	{
		// Not registered by the constructor; subclasses call this. dispose always removes both
		// listeners.
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.BATCH_MODIFY, _onEventBatchModify);
		SolterexCloud.instance.dispatcher.addEventListener(EVENT.BATCH_CLOSE, _onEventBatchClose);
	}

	protected void _removeBatchListeners()
	{
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.BATCH_MODIFY, _onEventBatchModify);
		SolterexCloud.instance.dispatcher.removeEventListener(EVENT.BATCH_CLOSE, _onEventBatchClose);
	}
	
	protected virtual void _onEventBatchModify(WMEvent pEvent)
	{
	
	}
	
	protected virtual void _onEventBatchClose(WMEvent pEvent)
	{
	}

	#endregion

	#region element effect methods

	protected void _buildElite()
	{
		// Raises health and sets the elite tint through addMod before the gameplay elite setup
		// runs.
		addMod(ENEMY_MODS.MOD_ELITE, 1);
		ConstantsGameplay.instance.buildElite(this);
	}

	#endregion

	public void initEliteAttackWeights()
	{
		// Relative weights: the aimed attack is the most likely and the spray the least.
		ConstantsGameplay.instance.addEliteAttackWeight(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, 100);
		ConstantsGameplay.instance.addEliteAttackWeight(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, 80);
		ConstantsGameplay.instance.addEliteAttackWeight(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, 80);
		ConstantsGameplay.instance.addEliteAttackWeight(COMPONENTS_ATTACK.COMP_ATTACK_SPIRAL, 50);
		ConstantsGameplay.instance.addEliteAttackWeight(COMPONENTS_ATTACK.COMP_ATTACK_SPRAY, 30);
	}

	public void initEliteBulletWeights()
	{
		ConstantsGameplay.instance.addEliteBulletWeight(ConstantsBullet.enemyGreenShort, 100);
		ConstantsGameplay.instance.addEliteBulletWeight(ConstantsBullet.enemyGreenLarge, 60);
		ConstantsGameplay.instance.addEliteBulletWeight(ConstantsBullet.playerMortar, 20);
		ConstantsGameplay.instance.addEliteBulletWeight(ConstantsBullet.playerMortarChaotic, 20);
	}

	public override void refreshModsAttack()
	{
		base.refreshModsAttack();
		
		// Applied after the base refresh, so these values override whatever the base set: one shot
		// per volley at magnitude 1.
		_modsAttack.shotsPerVolley = 1;
		_modsAttack.magnitude = 1;
	}
}
