/// <summary>
/// A boss driven by a state machine in _updateEnemy. It waits until the player is in range, in line
/// of sight and visible, then aggroes. While aggroed it walks toward the player, picks weighted
/// attacks and, on a timer, runs a dash cycle: DASH_IN, DASH, DASH_OUT. Dagger attacks work in two
/// steps: harmless tracers fire at once, and matching angle/timer entries go into two parallel
/// lists that _runDaggers turns into real daggers when their timers run out. Dropping below half
/// health switches to phase 2, which raises the dash, dagger and volley counts. The desecration
/// level scales most timings and counts.
/// </summary>
public class EnemyW3BossEmbalmer : EnemyBossBase
{
	#region CONSTANTS

	private const float _AGGRO_RANGE = 190f;
	private const float _ATTACK_WAIT = 1.5f;
	private const string _ATTACK_WEIGHT_ID = "bossw3bossembalmerweight";
	private const float _MOVEMENT_SPEED = 52f;
	private const float _MOVEMENT_SPEED_DASH = 500f;

	/// <summary>
	/// Seconds between attack steps. Phase 1 at desecration 2 gives 0.25 - 0.04 = 0.21. During
	/// TARGET, _runAttack replaces it with _TIME_BETWEEN_DAGGERS.
	/// </summary>
	private float _ATTACK_COOLDOWN
	{
		get
		{
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_1: return 0.25f - ConstantsPlayer.instance.gameData.desecration * 0.02f;
				case BOSS_PHASE.PHASE_2: return 0.2f - ConstantsPlayer.instance.gameData.desecration * 0.02f;
			}
			return 0.25f;
		}
	}

	// dash attack
	private float _DASH_DAMAGE_RANGE {get{return 15;}}
	private float _DASH_DAMAGE_COOLDOWN {get{return 2;}}
	/// <summary>
	/// 1 damage per dash hit, or 4 at any desecration above zero.
	/// </summary>
	protected float _DASH_ATTACK_DAMAGE
	{
		get
		{
			return 1 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 3 : 0);
		}
	}
	private float _TIME_BETWEEN_DASH {get{return 3f;}}
	private float _TIME_BETWEEN_TRAPS {get{return 5f;}}

	// jar toss attack
	private int _NUM_JARS
	{
		// Jars thrown when each dash starts: 3 at desecration 0, 5 at desecration 2.
		get	{return 3 + ConstantsPlayer.instance.gameData.desecration;}
	}

	// dagger attack
	private float _TIME_BETWEEN_DAGGERS
	{
		// Delay between dagger volleys: 1.5 - 0.22 per desecration level, so desecration 3 gives
		// 0.84 seconds.
		get
		{
			return _ATTACK_WAIT - ConstantsPlayer.instance.gameData.desecration * 0.22f;
		}
	}

	private float _TIME_TELEGRAPH_DAGGERS
	{
		get
		{
			return _ATTACK_WAIT;
		}
	}

	/// <summary>
	/// Dashes chained back to back before the longer pause. AGGRO entry compares _counterDash
	/// against this value.
	/// </summary>
	private int _DASH_COUNT {get{switch (_phase){case BOSS_PHASE.PHASE_1: return 3;case BOSS_PHASE.PHASE_2: return 5;}return 3;}}
	private int _TRAP_COUNT {get{switch (_phase){case BOSS_PHASE.PHASE_1: return 2;case BOSS_PHASE.PHASE_2: return 4;}return 2;}}

	/// <summary>
	/// Daggers per fan. Phase 2 gets one extra at any desecration.
	/// </summary>
	private int _TARGET_NUM_DAGGERS
	{
		get
		{
			switch (_phase)
			{
				case BOSS_PHASE.PHASE_1: return 3;
				case BOSS_PHASE.PHASE_2: return 4 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 1 : 0);
			}
			return 3;
		}
	}
	private int _TARGET_NUM_VOLLEYS {get{switch (_phase){case BOSS_PHASE.PHASE_1: return 3; case BOSS_PHASE.PHASE_2: return 4;}return 3;}}
	private BulletProp _TARGET_BULLET_TYPE {get{return ConstantsBullet.enemyGreenOblong;}}

	private float _DASH_DEST_CLOSE_THRESHOLD {get{return 15f;}}

	private enum BOSS_PHASE
	{
		PHASE_1,
		PHASE_2
	}

	private enum BOSS_ATTACK
	{
		NONE,
		TARGET,
		THROW
	}

	private enum _BOSS_STATE
	{
		WAIT,
		AGGRO,
		DEAD,
		DASH_IN,
		DASH,
		DASH_OUT,
		ANTIEXPLOIT
	}

	#endregion

	#region PUBLIC METHODS

	/// <summary>
	/// _attackCooldown starts at _ATTACK_WAIT, so the first attack is picked 1.5 seconds into
	/// aggro. The weight pool set up here holds only TARGET, and _runAttack draws from it whenever
	/// the boss is idle.
	/// </summary>
	public EnemyW3BossEmbalmer(float pX, float pY) : base(pX, pY)
	{
		_pickRandomFacing();

		_animator.speed = 1;
		_attackCooldown = _ATTACK_WAIT;
		_setState(_BOSS_STATE.WAIT);

		_activeOffscreen = true;

		_phase = BOSS_PHASE.PHASE_1;

		_timerDashRecover = 0;

		// default DASH values
		_timerDashDuration = 0;
		_dashExploitCounter = 0;
		_counterDash = 99;
		_timerDash = _TIME_BETWEEN_DASH;

		_daggerAngleQueue = new System.Collections.Generic.List<float>();
		_daggerTimerQueue = new System.Collections.Generic.List<float>();

		_dashDest = new WMPoint(0, 0, 0);
		_cooldownDashDamage = 0;

		_daggerPhaseIndex = 0;

		SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.TARGET, 1f, _ATTACK_WEIGHT_ID);

		refreshModsAttack();
	}

	// defaults
	protected override SOUND _bossAggroSound() {return SOUND.deathstate_VO_boss_lich_laugh;}
	protected override SOUND _bossDeathSound() {return SOUND.deathstate_VO_boss_lich_death;}

	public override ENEMY_TYPE enemyType() {return ENEMY_TYPE.ENEMY_W3_BOSS_EMBALMER;}
	public override BestiaryData bestiaryData() {return new BestiaryData(enemyType(), ANIM.Bestiary_w3_boss_embalmer, 1, 10, false, false, 2f, _isBoss());}
	public override string textTitle() {return "boss_title_w3embalmer";}
	public override string textDesc() {return "boss_desc_w3embalmer";}

	#endregion

	#region OVERRIDE METHODS

	protected override DROP_TABLE _dropTable() {return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();}

	protected override void _doDeathEffect(float pAngle = float.PositiveInfinity)
	{
		_doRoar();

		ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15);
		ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6);
		ConstantsEvent.instance.screenShake(90, 2, 10, 50);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {base._buildAsset(ASSET.EnemyWorld3BossEmbalmerAnim, pId, SPRITE.NONE);}

	#endregion

	#region PRIVATE METHODS

	private void _doRoar()
	{
	}

	/// <summary>
	/// For TARGET, the cooldown of -1 makes the first volley fire on the next update. THROW zeroes
	/// both counters so it ends on the following expiry.
	/// </summary>
	private void _setBossAttack(BOSS_ATTACK pMode)
	{
		_attack = pMode;
		_attackCooldown = -1;
		switch (pMode)
		{
			case BOSS_ATTACK.NONE: _attackCooldown = _ATTACK_WAIT; break;
			case BOSS_ATTACK.TARGET: _attackCount = _TARGET_NUM_VOLLEYS; break;

			case BOSS_ATTACK.THROW:
				animate(ANIM.EnemyWorld3BossEmbalmerAnim_jar_toss);
				_attackCooldown = 0;
				_attackCount = 0;
				break;
		}
	}

	/// <summary>
	/// The guard skips entry actions when re-entering the current state. _state is set before the
	/// switch so that the nested _setState(AGGRO) from ANTIEXPLOIT leaves the boss in AGGRO.
	/// </summary>
	private void _setState(_BOSS_STATE pState)
	{
		if (_state == pState) {return;}

		_state = pState;
		switch (pState)
		{
			case _BOSS_STATE.WAIT:
				_onDeaggro();
				animate(ANIM.EnemyWorld3BossAnim_idle);
				_velocity.to(0, 0, 0);
				break;
			case _BOSS_STATE.AGGRO:
				animate(ANIM.EnemyWorld3BossAnim_idle);
				_onAggro();
				_targetable = true;
				if (_counterDash == 99) // first time encountered after entering boss room
				{
					_timerDash = 4; // pause at boss entrance before dashing
					_counterDash = 0;
				}
				else if (_counterDash >= _DASH_COUNT) // after multiple dashes in a row only last dash while taking damage
				{
					_timerDash = _TIME_BETWEEN_DASH;
					_counterDash = 0;
					_dashExploitCounter = 0;
				}
				else // repeating dash attacks at start of room
				{
					_timerDash = 0.1f;
				}
				break;
			case _BOSS_STATE.DEAD:
				_onDeaggro();
				_targetable = false;
				animate(ANIM.EnemyWorld3BossAnim_dead);
				break;
			case _BOSS_STATE.DASH_IN:
				_timerDashDuration = 0;
				animate(ANIM.EnemyWorld3BossEmbalmerAnim_dash_in);
				_velocity.to(0, 0, 0);
				_doThrowJar();
				break;
			case _BOSS_STATE.DASH:
				animate(ANIM.EnemyWorld3BossEmbalmerAnim_dash_idle);
				_targetable = false;
				_cooldownDashDamage = 0;
				// Destination is 350 units from the current position toward the player. Facing
				// angle 0 from (100, 50) gives a destination of (450, 50).
				_workPoint.to(1, 0, 0);
				_workPoint.rotateTo(_calcPlayerAngle());
				_workPoint.multiply(350);
				_dashDest.to(_pos.x + _workPoint.x, _pos.y + _workPoint.y, 0);
				break;
			case _BOSS_STATE.DASH_OUT:
				_cooldownDashDamage = 0;
				_velocity.to(0, 0, 0);
				_counterDash++;
				_timerDashRecover = 0.4f;
				animate(ANIM.EnemyWorld3BossEmbalmerAnim_dash_out);
				break;
			// Reached only after two consecutive near-instant wall hits. It warps the boss back to
			// _origin and fires a 10-dagger spread at the player.
			case _BOSS_STATE.ANTIEXPLOIT:
				ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.WARP_GREEN_OUT, 1, 1, 0, 0, 0, 6);
				_pos.toPoint(_origin);
				ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.WARP_GREEN_IN, 1, 1, 0, 0, 0, 6);
				_doFireLazySpread(10, ConstantsBullet.enemyDagger, -999f, TARGET_TYPE.PLAYER);
				// Skips DASH_OUT, so _counterDash is not raised. AGGRO entry then restarts dashing
				// after 0.1 seconds unless the dash count was already met.
				_setState(_BOSS_STATE.AGGRO);
				break;
		}
	}

	private void _setBossPhase(BOSS_PHASE pPhase)
	{
		_phase = pPhase;
		switch (_phase)
		{
			case BOSS_PHASE.PHASE_1: break;
			case BOSS_PHASE.PHASE_2:
				_doRoar();
				ConstantsEvent.instance.screenShake(0, 1, 10, 50);
				break;
		}
	}

	protected override int _collisionWidth() {return 38;} // 38 is default for Embalmer

	protected override float _getInitialHealth() {return 500 + (ConstantsPlayer.instance.gameData.desecration > 1 ? 70 : 0);}

	protected override bool _allowRes() {return false;}
	protected override bool _allowFlee() {return false;}
	protected override bool _allowKnockback() {return false;}
	protected override bool _allowRoot() {return false;}
	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		switch (_phase)
		{
			// The phase 2 branch does nothing here, so the switch happens once and stays.
			case BOSS_PHASE.PHASE_1: if (_health < _baseHealth * 0.5f) {_setBossPhase(BOSS_PHASE.PHASE_2);}break;
			case BOSS_PHASE.PHASE_2:
                break;
		}

		// Ticks in every state. DASH and DASH_OUT entry zero it so each dash can hit on first
		// contact.
		if (_cooldownDashDamage > 0) {_cooldownDashDamage -= dt;}

		switch (_state)
		{
			case _BOSS_STATE.WAIT:
				if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos) && _isVisible())
				{
					_doRoar();
					ConstantsEvent.instance.screenShake(90, 2, 10, 50);
					_setState(_BOSS_STATE.AGGRO);
				}
				break;
			case _BOSS_STATE.AGGRO:
				_runDaggers(dt);
				_runAttack(dt);
				switch (_attack)
				{
					// The dash timer only counts down while no attack is running, so a volley
					// sequence delays the next dash.
					case BOSS_ATTACK.NONE: _dumbTrackPlayer(dt, _MOVEMENT_SPEED); _facePlayer = true;
						_timerDash -= dt;
						if (_timerDash <= 0)
						{
							_setState(_BOSS_STATE.DASH_IN);
						}
						break;
					default: _velocity.to(0, 0, 0); break;
				}
				break;
			case _BOSS_STATE.DASH_IN:
				_runDaggers(dt);
				break;
			case _BOSS_STATE.DASH:
				_runDaggers(dt);
				_timerDashDuration += dt;
				// While dashing, contact within 15 units hurts the player at most once every 2
				// seconds.
				if (_quickIsPlayerInRange(_DASH_DAMAGE_RANGE)) {_onDashDamage();}
				// A true return from _dumbTrackPoint ends the dash. A wall hit can end it earlier
				// through _onWallCollision.
				if (_dumbTrackPoint(dt, _dashDest, _MOVEMENT_SPEED_DASH)) {_setState(_BOSS_STATE.DASH_OUT);}
				break;
			case _BOSS_STATE.DASH_OUT:
				// The boss stays untargetable for the 0.4 second recovery, because only AGGRO
				// entry sets _targetable back.
				_timerDashRecover -= dt;
				if (_timerDashRecover < 0) {_setState(_BOSS_STATE.AGGRO);}
				break;
		}
	}

	protected virtual void _onDashDamage()
	{
		if (_cooldownDashDamage <= 0)
		{
			_cooldownDashDamage = _DASH_DAMAGE_COOLDOWN; _dealDamageToPlayer(_DASH_ATTACK_DAMAGE);
		}
	}

	protected override void _onWallCollision(float pX, float pY)
	{
		switch (_state)
		{
			case _BOSS_STATE.DASH:
				ConstantsEvent.instance.screenShake(90, 0.5f, 8, 70);
				// A dash stopped by a wall within 0.04 seconds counts as blocked. Any longer dash
				// resets the count.
				if (_timerDashDuration < 0.04f)
				{
					UnityEngine.Debug.Log("CHEATER! CHEATER! " + _dashExploitCounter);
					_dashExploitCounter++;
				}
				else
				{
					_dashExploitCounter = 0;
				}

				if (_dashExploitCounter >= 2)
				{
					 _setState(_BOSS_STATE.ANTIEXPLOIT);
				}
				else
				{
					_setState(_BOSS_STATE.DASH_OUT);
				}
				break;
		}
	}

	/// <summary>
	/// Runs in AGGRO, DASH_IN and DASH only, so queued daggers pause during DASH_OUT and after
	/// death.
	/// </summary>
	private void _runDaggers(float dt)
	{
		if (_daggerTimerQueue.Count > 0)
		{
			for (int i = 0; i < _daggerTimerQueue.Count; i++)
			{
				_daggerTimerQueue[i] -= dt;
				if (_daggerTimerQueue[i] <= 0)
				{
					 _fireBulletAngle(ConstantsBullet.enemyDagger, _daggerAngleQueue[i], projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
					_daggerTimerQueue.RemoveAt(i);
					_daggerAngleQueue.RemoveAt(i);
					// Stepping back keeps the element that shifted into slot i from being skipped.
					// The two lists must stay index-aligned, so both are removed at the same
					// index.
					i--;
				}
			}
		}
	}

	private void _runAttack(float dt)
	{
		_attackCooldown -= dt;
		if (_attackCooldown < 0)
		{
			_attackCooldown = _ATTACK_COOLDOWN;
			switch (_attack)
			{
				// Returns right away, so the new attack's counters are not decremented on this
				// step.
				case BOSS_ATTACK.NONE: _setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));return;
				case BOSS_ATTACK.TARGET:
					 float playerAngle = _calcPlayerAngle();
					 // Cycles through three patterns, keeping its place across volleys and
					 // attacks. Pattern 0 is one fan at the player. Pattern 1 adds side fans at
					 // ±90°, each of 2 daggers, or the full count above desecration 1. Pattern 2
					 // adds single daggers at ±45°.
					 if (_daggerPhaseIndex == 0)
					 {
						 _doDaggerTelegraphSpread(_TARGET_NUM_DAGGERS, ConstantsBullet.enemyTracer, playerAngle, TARGET_TYPE.NONE);
					 }
					 else if (_daggerPhaseIndex == 1)
					 {
						 _doDaggerTelegraphSpread(ConstantsPlayer.instance.gameData.desecration > 1 ? _TARGET_NUM_DAGGERS : 2, ConstantsBullet.enemyTracer, playerAngle - 90, TARGET_TYPE.NONE);
						 _doDaggerTelegraphSpread(ConstantsPlayer.instance.gameData.desecration > 1 ? _TARGET_NUM_DAGGERS : 2, ConstantsBullet.enemyTracer, playerAngle + 90, TARGET_TYPE.NONE);
						 _doDaggerTelegraphSpread(_TARGET_NUM_DAGGERS, ConstantsBullet.enemyTracer, _calcPlayerAngle(), TARGET_TYPE.NONE);
					 }
					 else if (_daggerPhaseIndex == 2)
					 {
						 _doDaggerTelegraph(playerAngle - 45);
						 _doDaggerTelegraph(playerAngle + 45);
						 _doDaggerTelegraphSpread(_TARGET_NUM_DAGGERS, ConstantsBullet.enemyTracer, _calcPlayerAngle(), TARGET_TYPE.NONE);
					 }
					 _daggerPhaseIndex++;
					 if (_daggerPhaseIndex > 2) {_daggerPhaseIndex = 0;}

					 _attackCooldown = _TIME_BETWEEN_DAGGERS;
					break;
				case BOSS_ATTACK.THROW:
					break;
			}

			// The post-decrement lets one extra volley through. With _attackCount 3, volleys fire
			// at counts 3, 2, 1 and 0, which is four in all, then NONE resets the cooldown to 1.5.
			if (_attackCount-- <= 0)
			{
				 _setBossAttack(BOSS_ATTACK.NONE);
			}
		}
	}

	/// <summary>
	/// The -999 centre means aim at the player. Every dagger gets the standard telegraph delay.
	/// </summary>
	protected void _doDaggerTelegraphSpread(int pBullets = 3, BulletProp pProp = null, float pAngleCenter = -999, TARGET_TYPE pTargetType = TARGET_TYPE.PLAYER)
	{
		float daggerAngle, angleCenter = pAngleCenter == -999 ? _calcPlayerAngle() : pAngleCenter;
		const float FAN_SIZE = 90;
		// FAN_SIZE is a float, so this is float division. Three daggers give a 45° gap at centre
		// -45, centre and centre +45. Two give centre ±45.
		float gap = FAN_SIZE / (pBullets - 1);
		for (int i = 0; i < pBullets; i++)
		{
			daggerAngle = angleCenter - (FAN_SIZE / 2) + (gap * i);
			_doDaggerTelegraph(daggerAngle, _TIME_TELEGRAPH_DAGGERS);
		}
	}

	/// <summary>
	/// The -1 default means use _TIME_TELEGRAPH_DAGGERS. The tracer is a warning with no target;
	/// the real dagger follows along the same angle once the queued time runs out.
	/// </summary>
	private void _doDaggerTelegraph(float pAngle, float pTelegraphTime = -1)
	{
		if (pTelegraphTime == -1) {pTelegraphTime = _TIME_TELEGRAPH_DAGGERS;}
		_fireBulletAngle(ConstantsBullet.enemyTracer, pAngle, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.NONE);
		_daggerTimerQueue.Add(pTelegraphTime);
		_daggerAngleQueue.Add(pAngle);
	}
	
	/// <summary>
	/// Called on DASH_IN entry. It spreads jars around the boss from a random start angle.
	/// </summary>
	protected void _doThrowJar()
	{
		float gap = 360, offset = 0;
		offset = SolterexCloud.instance.random.getRandomFloat(0, 360);
		// This is integer division. For 3 jars the gap is 120°; for 7 jars it is 51°, covering
		// 357°. The first jar flies at offset + gap, not at offset.
		gap = 360 / _NUM_JARS;
		for (int i = 0; i < _NUM_JARS; i++)
		{
			offset += gap;
			_fireBulletAngle(ConstantsBullet.playerMortarToxicJar, offset, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
		}
	}

	protected override void _onDeath()
	{
		// DEAD has no case in _updateEnemy, so this stops all state logic before the base death
		// handling runs.
		_setState(_BOSS_STATE.DEAD);
		base._onDeath();
	}

	public override void dispose()
	{
		base.dispose();

		// After this, _runDaggers would fail, so the enemy must not be updated again.
		_daggerAngleQueue = null;
		_daggerTimerQueue = null;
	}

	protected override void _onAnimationEvent()
	{
		switch (_state)
		{
			// The dash itself starts only when the dash_in animation raises its event.
			case _BOSS_STATE.DASH_IN: _setState(_BOSS_STATE.DASH); break;
			case _BOSS_STATE.DEAD: break;
		}
	}

	#endregion

	#region PRIVATE INSTANCE PROPERTIES
	
	private BOSS_PHASE _phase;
	private BOSS_ATTACK _attack;
	private _BOSS_STATE _state;

	private float _attackCooldown;
	private int _attackCount;

	private float _rootAngle;

	// normal Mode DASH
	private float _timerDash;
	private float _timerDashDuration;
	private int _dashExploitCounter;
	/// <summary>
	/// 99 means not yet aggroed, and AGGRO entry replaces it with a 4 second pause. Otherwise it
	/// counts dashes finished through DASH_OUT.
	/// </summary>
	private float _counterDash;

	private WMPoint _dashDest;

	private float _timerDashRecover;
	private float _cooldownDashDamage;

	// dagger variables
	private System.Collections.Generic.List<float> _daggerAngleQueue, _daggerTimerQueue;
	private int _daggerPhaseIndex;

	#endregion
}
