/// <summary>
/// Runs a boss that wakes when the player is in range, in line of sight and on screen, then waits
/// one second before acting. After that it alternates between chasing the player and weighted
/// random attacks: aimed fans, swarm rings that also spawn a Chitnor, and an egg sequence. The egg
/// attack drives a state chain: fly to a random spot near the spawn nest, land, fire rotating
/// rings, drop a black-egg spawner and lift off back to AGGRO. Health thresholds move it through
/// phases 1 to 3, which shorten cooldowns, enlarge volleys, add passive Chitnor spawning and force
/// the next attack to be an egg. Most tuning values also scale with the save's desecration level.
/// </summary>
public class EnemyW7BossChitnorQueen : EnemyBossBase {
	const float _AGGRO_RANGE = 230;

	enum BOSS_PHASE {
		PHASE_0,
		PHASE_1,
		PHASE_2,
		PHASE_3,
	}

	enum BOSS_ATTACK {
		NONE,
		AIMED,
		SWARM,
		EGG,
	}

	enum BOSS_CHITNORQUEEN_STATE {
		WAIT,
		AGGRO,
		DEAD,
		FIND_EGG_SPOT,
		LAND,
		EGG,
		LIFT_OFF
	}

	const string _ATTACK_WEIGHT_ID = "bossChitnorQueenweight";

	const float _MOVEMENT_SPEED     = 25;

	/// <summary>
	/// Delay between shots within the current attack, read again after each shot. Swarm shots speed
	/// up with desecration in later phases, e.g. phase 3 at desecration 2 gives 0.4 - 0.12 = 0.28
	/// s, while egg shots are 0.15 s in every phase.
	/// </summary>
	float _ATTACK_COOLDOWN {
		get {
			switch (_attack) {
			case BOSS_ATTACK.SWARM:
				switch (_phase) {
				case BOSS_PHASE.PHASE_2: return 0.5f - ConstantsPlayer.instance.gameData.desecration * 0.05f;
				case BOSS_PHASE.PHASE_3: return 0.4f - ConstantsPlayer.instance.gameData.desecration * .06f;
				default: return 0.6f;
				}
			case BOSS_ATTACK.EGG: return 0.15f;
			default:
				switch (_phase) {
				case BOSS_PHASE.PHASE_2: return 0.6f;
				case BOSS_PHASE.PHASE_3: return 0.45f;
				default: return 0.75f;
				}
			}
		}
	}

	/// <summary>
	/// Seconds between passive Chitnor spawns, which _runAttack makes only in phases 2 and 3; at
	/// desecration 0 it is 1.7 s whatever the phase.
	/// </summary>
	float _PASSIVE_BABY_SPAWN_TIMER {
		get {
			if (ConstantsPlayer.instance.gameData.desecration == 0) 
				return (1.7f);
			switch (_phase) {
			case BOSS_PHASE.PHASE_2: return 2f;
			case BOSS_PHASE.PHASE_3: return 1f;
			default: return 1.5f;
			}
		}
	}

	/// <summary>
	/// Idle pause before the next attack is drawn, applied when the attack returns to NONE. Outside
	/// phases 2 and 3 it is 2.3 s minus 0.1 s per desecration level, e.g. 2.0 s at level 3.
	/// </summary>
	float _VOLLEY_COOLDOWN {
		get {
			switch (_phase) {
			case BOSS_PHASE.PHASE_2:
				return ConstantsPlayer.instance.gameData.desecration > (1) ? 1.4f : 1.9f;
			case BOSS_PHASE.PHASE_3:
				return ConstantsPlayer.instance.gameData.desecration > (1) ? 1f : 1.7f;
			default: return 2.3f - ConstantsPlayer.instance.gameData.desecration * 0.1f;
			}
		}
	}

	/// <summary>
	/// Number of aimed fans per attack; in phases 2 and 3 it is 5 plus desecration, jumping to 10
	/// from level 3 up, e.g. 6 at level 1.
	/// </summary>
	int _BULLETS_PER_VOLLEY_AIMED {
		get {
			switch (_phase) {
			case BOSS_PHASE.PHASE_2:
			case BOSS_PHASE.PHASE_3:
				return ConstantsPlayer.instance.gameData.desecration >= 3 ? 10 : 5 + ConstantsPlayer.instance.gameData.desecration;
			default: return 3 + ConstantsPlayer.instance.gameData.desecration;
			}
		}
	}
	BulletProp _BULLET_TYPE_AIMED {
		get {
			return ConstantsBullet.enemyGreenOblong;
		}
	}
	BulletProp _BULLET_TYPE_SWARM {
		get {
			return ConstantsBullet.enemyGreenOblong;
		}
	}
	/// <summary>
	/// Number of swarm shots per attack; desecration 0 keeps it at 10 in every phase.
	/// </summary>
	int _BULLETS_PER_VOLLEY_SWARM {
		get {
			if (ConstantsPlayer.instance.gameData.desecration == 0)
				return 10;
			switch (_phase) {
			case BOSS_PHASE.PHASE_2:
				return 15;
			case BOSS_PHASE.PHASE_3:
				return 25;
			default: return 10 ;
			}
		}
	}
	/// <summary>
	/// The egg attack fires this many ring shots before dropping the egg spawner and lifting off.
	/// </summary>
	int _BULLETS_PER_VOLLEY_EGG { get { return 10; } }

	BOSS_PHASE _phase;
	BOSS_ATTACK _attack;
	BOSS_CHITNORQUEEN_STATE _state;

	float _timerAwaken;
	bool _isAwake;
	/// <summary>
	/// Counts down to the next shot or, while the attack is NONE, to the next attack draw.
	/// </summary>
	float _attackCooldown;
	/// <summary>
	/// Shots left in the current attack; reaching zero or below ends it.
	/// </summary>
	int _attackCount;
	/// <summary>
	/// Start angle of the egg rings, advanced 15 degrees per shot so successive rings spiral.
	/// </summary>
	float _rootAngle;

	float _theta;
	float _babySpawnTimer;

	/// <summary>
	/// Spawn position, used as the centre of the random egg-laying spot.
	/// </summary>
	WMPoint _nestOrigin;

	/// <summary>
	/// Set on entering phase 2 or 3 so that _setBossAttack replaces the next drawn attack with EGG,
	/// then cleared there.
	/// </summary>
	bool _flagChangePhaseAction;

	public EnemyW7BossChitnorQueen(float pX, float pY) : base(pX, pY) {
		_pickRandomFacing();
		_animator.speed = 1;
		_attackCooldown = _VOLLEY_COOLDOWN;
		_setState(BOSS_CHITNORQUEEN_STATE.WAIT);
		_setBossPhase(BOSS_PHASE.PHASE_0);
		_activeOffscreen = true;
		_timerAwaken = 0f;
		_isAwake = false;
		_babySpawnTimer = 0f;
		_flagChangePhaseAction = false;

		_rootAngle = 0f;
		// Hovers 10 units up; LAND raises offsetY to 0 and LIFT_OFF returns it to -10.
		offsetY = -10f;

		_nestOrigin = new WMPoint(x, y, 0f);

		// Registers the attack weights under _ATTACK_WEIGHT_ID; _runAttack draws a BOSS_ATTACK
		// from them whenever the idle cooldown runs out.
		SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);

		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.AIMED, 5f, _ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.SWARM, 3f, _ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.EGG, 2f, _ATTACK_WEIGHT_ID);
	}
	public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_W7_BOSS_CHITNORQUEEN; }

	public override string textTitle() {
		return "boss_title_w7chitnor_queen";
	}

	public override string textDesc() {
		return "boss_desc_w7chitnor_queen";
	}

	protected override DROP_TABLE _dropTable() {
		return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
	}

	protected override void _doDeathEffect(float pAngle = float.PositiveInfinity) {
		_doRoar();
		ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 15, 0, 0, 0, -16);
		ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, float.NegativeInfinity, 6, 0, 0, 0, -16);
		ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
	}

	public override float projectileSpawnOffsetX { get { return -15 * scaleX; } }
	public override float projectileSpawnOffsetY { get { return -50; } }

	protected override int _collisionWidth() { return 35; }

	protected override float _getInitialHealth() { return 650; }
	protected override float _tetherRange { get { return -1; } }

	protected override bool _allowRes() { return false; }
	protected override bool _allowFlee() { return false; }
	public override bool hasShadow { get { return true; } }

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld7BossChitnorQueen, pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData() {
		bool debeffed = _isBoss();
		return new BestiaryData(enemyType(), ANIM.Bestiary_w7_boss_queen, 1, 10, false, false, 2f, debeffed);
	}

	protected override SOUND _bossAggroSound() { return SOUND.deathstate_VO_boss_fish_laugh; }
	protected override SOUND _bossDeathSound() { return SOUND.deathstate_VO_boss_fish_death; }

	void _doRoar() {
	}

	/// <summary>
	/// Starts an attack. The -1 cooldown makes _runAttack fire the first AIMED or SWARM shot on its
	/// next call, overriding the cooldown _runAttack set just before drawing. NONE instead waits a
	/// full volley cooldown, and EGG waits 0.15 s and first sends the boss to FIND_EGG_SPOT, where
	/// _runAttack is not called until it has landed.
	/// </summary>
	void _setBossAttack(BOSS_ATTACK pMode) {
		if (_flagChangePhaseAction) {
			pMode = BOSS_ATTACK.EGG;
			_flagChangePhaseAction = false;
		}

		_attack = pMode;
		_attackCooldown = -1f;

		switch (pMode) {
		case BOSS_ATTACK.NONE:
			_attackCooldown = _VOLLEY_COOLDOWN;
			break;
		case BOSS_ATTACK.AIMED:
			_attackCount = _BULLETS_PER_VOLLEY_AIMED;
			break;
		case BOSS_ATTACK.SWARM:
			_attackCount = _BULLETS_PER_VOLLEY_SWARM;
			break;
		case BOSS_ATTACK.EGG:
			_attackCount = _BULLETS_PER_VOLLEY_EGG;
			_attackCooldown = _ATTACK_COOLDOWN;
			_setState(BOSS_CHITNORQUEEN_STATE.FIND_EGG_SPOT);
			break;
		}
	}

	protected override void _onDeath() {
		_setState(BOSS_CHITNORQUEEN_STATE.DEAD);
		base._onDeath();
	}

	/// <summary>
	/// Shakes the screen, enters AGGRO and pauses component attacks; _updateEnemy then counts
	/// _timerAwaken down for one second before the boss acts and unpauses them.
	/// </summary>
	protected virtual void _onAwaken() {
		_doRoar();
		ConstantsEvent.instance.screenShake(90, 2, 10, 50, true);
		_timerAwaken = 1f;
		_setState(BOSS_CHITNORQUEEN_STATE.AGGRO);
		_pauseAllComponentAttacks();
	}

	/// <summary>
	/// Moves from phase 0 to 1 only on the first aggro, while _flagAggro is still unset before the
	/// base call.
	/// </summary>
	protected override void _onAggro() {
		if (!_flagAggro) {
			_setBossPhase(BOSS_PHASE.PHASE_1);
		}
		base._onAggro();
	}

	/// <summary>
	/// Runs the entry actions for the new state before recording it, so entry code still sees the
	/// old _state; asking for the current state does nothing.
	/// </summary>
	void _setState(BOSS_CHITNORQUEEN_STATE pState) {
		if (_state == pState) {
			return;
		}

		switch (pState) {
		case BOSS_CHITNORQUEEN_STATE.WAIT:
			_onDeaggro();
			animate("idle");
			_velocity.to(0f, 0f, 0f);
			break;

		case BOSS_CHITNORQUEEN_STATE.AGGRO:
			animate("idle");
			_onAggro();
			break;

		case BOSS_CHITNORQUEEN_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate("death");
			break;

		// Picks a point up to 100 units from the nest in a random direction as the egg spot.
		case BOSS_CHITNORQUEEN_STATE.FIND_EGG_SPOT:
			_workPoint.to(SolterexCloud.instance.random.getRandomFloat(0, 100f), 0f, 0f);
			_workPoint.rotate(SolterexCloud.instance.random.getRandomFloat(-0f, 360f));
			_workPoint.addPoint(_nestOrigin);
			break;
		case BOSS_CHITNORQUEEN_STATE.LAND:
			break;

		case BOSS_CHITNORQUEEN_STATE.EGG:
			animate("lay_egg");
			break;

		case BOSS_CHITNORQUEEN_STATE.LIFT_OFF:
			animate("idle");
			break;
		}

		_state = pState;
	}

	/// <summary>
	/// Entering phase 2 or 3 flags the forced egg attack and zeroes _attackCount, so the current
	/// attack ends after its next shot.
	/// </summary>
	void _setBossPhase(BOSS_PHASE pPhase) {
		if (_phase == pPhase) {
			return;
		}
		_phase = pPhase;

		switch (_phase) {
		case BOSS_PHASE.PHASE_0:
			break;
		case BOSS_PHASE.PHASE_1:
			break;
		case BOSS_PHASE.PHASE_2:
			_flagChangePhaseAction = true;
			_doRoar();
			UnityEngine.Debug.Log("SCREEN SHAKE PHASE 2");
			ConstantsEvent.instance.screenShake(0, 1, 10, 50, true);
			_attackCount = 0;
			break;
		case BOSS_PHASE.PHASE_3:
			_flagChangePhaseAction = true;
			_doRoar();
			ConstantsEvent.instance.screenShake(0, 1, 10, 50, true);
			UnityEngine.Debug.Log("SCREEN SHAKE PHASE 3");
			_attackCount = 0;
			break;
		}
	}

	/// <summary>
	/// Phase checks run every frame: below 66% of base health phase 1 becomes 2, and below 33%
	/// phase 2 becomes 3, so at most one phase is gained per frame.
	/// </summary>
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (_phase) {
		case BOSS_PHASE.PHASE_0:
			break;

		case BOSS_PHASE.PHASE_1:
			if (_health < _baseHealth * .66f) {
				_setBossPhase(BOSS_PHASE.PHASE_2);
			}
			break;

		case BOSS_PHASE.PHASE_2:
			if (_health < _baseHealth * .33f) {
				_setBossPhase(BOSS_PHASE.PHASE_3);
			}
			break;
		}

		switch (_state) {
		case BOSS_CHITNORQUEEN_STATE.WAIT:
			if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos) && _isVisible()) {
				_onAwaken();
			}
			break;

		case BOSS_CHITNORQUEEN_STATE.AGGRO:
			// During the wake delay the method returns early, so neither attacks nor movement run;
			// once the timer runs out _isAwake stays set and this block is skipped.
			if (_timerAwaken > 0f && !_isAwake) {
				_timerAwaken -= dt;

				if (_timerAwaken <= 0f) {
					_isAwake = true;
					_unpauseAllComponentAttacks();
				} else {
					return;
				}
			}

			// The boss chases the player only while idle between attacks and stands still while
			// firing.
			_runAttack(dt);
			switch (_attack) {
			case BOSS_ATTACK.NONE:
				_dumbTrackPlayer(dt, _MOVEMENT_SPEED, 0f);
				_facePlayer = true;
				break;

			default:
				_velocity.to(0f, 0f, 0f);
				break;
			}
			break;

		case BOSS_CHITNORQUEEN_STATE.FIND_EGG_SPOT:
			// Flies to the egg spot at speed 100; hitting a wall in this state lands it early
			// through _onWallCollision.
			if (_dumbTrackPoint(dt, _workPoint, 100f)) {
				_setState(BOSS_CHITNORQUEEN_STATE.LAND);
			}
			break;

		case BOSS_CHITNORQUEEN_STATE.LAND:
			// Descends at 10 units per second, so from -10 landing takes about one second before
			// egg laying begins.
			offsetY += dt * 10f;
			if (offsetY >= 0f) {
				offsetY = 0f;
				_setState(BOSS_CHITNORQUEEN_STATE.EGG);
			}
			
			break;
			
		case BOSS_CHITNORQUEEN_STATE.EGG:
			// Only _runAttack runs here, firing egg rings until _attackCount runs out, which
			// switches the state to LIFT_OFF.
			_runAttack(dt);
			break;

		case BOSS_CHITNORQUEEN_STATE.LIFT_OFF:
			offsetY -= dt * 10f;
			if (offsetY <= -10f) {
				offsetY = -10f;
				_setState(BOSS_CHITNORQUEEN_STATE.AGGRO);
			}
			break;
		}
	}

	/// <summary>
	/// Called each frame in AGGRO and EGG. Phases 2 and 3 first tick passive Chitnor spawning just
	/// above the boss. Then, once the cooldown drops below zero, it is reset and the method either
	/// draws a new attack (when NONE) or fires one shot of the current attack and counts it down.
	/// </summary>
	void _runAttack(float dt) {
		float a, offset;
		int b, count;

		switch(_phase) {
		case BOSS_PHASE.PHASE_2:
			_babySpawnTimer -= dt;
			if (_babySpawnTimer <= 0f) {
				_babySpawnTimer = _PASSIVE_BABY_SPAWN_TIMER;
				_workPoint.to(x, y - 5f, 0f);
				ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W7_CHITNOR, _workPoint.x, _workPoint.y, PARTICLE_TYPE.RING, false, false,
                                                         new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 0));
			}
			break;

		case BOSS_PHASE.PHASE_3:
			_babySpawnTimer -= dt;
			if (_babySpawnTimer <= 0f) {
				_babySpawnTimer = _PASSIVE_BABY_SPAWN_TIMER;
				_workPoint.to(x, y - 5f, 0f);
				ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W7_CHITNOR, _workPoint.x, _workPoint.y, PARTICLE_TYPE.RING, false, false,
													     new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 0));
			}
			break;
		}

		_attackCooldown -= dt;
		if (_attackCooldown >= 0f) {
			return;
		}

		_attackCooldown = _ATTACK_COOLDOWN;

		switch (_attack) {
		case BOSS_ATTACK.NONE:
			_setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));
			return;

		case BOSS_ATTACK.AIMED:
			// Fires seven bullets at the player, spread from -60 to +60 degrees in 20-degree
			// steps.
			a = -60f;
			for (b = 0; b < 7; b++) {
				offset = a + 20f * b;
				_fireBulletAtTarget(_BULLET_TYPE_AIMED, _player, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER, 1f, -1f, offset);
			}
			break;

		case BOSS_ATTACK.SWARM:
			_workPoint.to(x, y - 5f, 0f);
			ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W7_CHITNOR, _workPoint.x, _workPoint.y, PARTICLE_TYPE.RING, false, false, 
			                                         new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 0));
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_organ_pickup, 1f);
			
			a = SolterexCloud.instance.random.getRandomFloat(0f, 360f);
			// A ring of 7 plus desecration bullets from a random start angle, e.g. nine bullets 40
			// degrees apart at level 2.
			count = 7 + ConstantsPlayer.instance.gameData.desecration;
			for (b = 0; b < count; b++) {
				offset = a + 360f/count * b;
				_fireBulletAtTarget(_BULLET_TYPE_SWARM, _player, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER, 1f, -1f, offset);
			}
			break;

		case BOSS_ATTACK.EGG:
			// Five bullets 72 degrees apart, rotated 15 degrees further each shot, so the 10 egg
			// shots turn 150 degrees in total.
			_rootAngle += 15f;

			count = 5;
			int i;
			for (i = 0; i < count; i++) {
				offset = _rootAngle + 360f/count * i;
				_fireBulletAtTarget(_BULLET_TYPE_SWARM, _player, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER, 1f, -1f, offset);
			}
			break;
		}

		_attackCount--;

		// Ending the egg attack drops a black-egg spawner just below the boss and lifts off; every
		// attack then returns to NONE with a fresh idle cooldown.
		if (_attackCount <= 0) {
			switch (_attack) {
			case BOSS_ATTACK.EGG:
				_workPoint.to(x, y + 2.5f, 0f);
				ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.PROJECTILE_SPAWNER_BLACK_EGG, _workPoint.x, _workPoint.y, PARTICLE_TYPE.RING, false, false, 
				                                         new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 0));
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_organ_pickup, 1f);
				_setState(BOSS_CHITNORQUEEN_STATE.LIFT_OFF);
				break;
			}
			_setBossAttack(BOSS_ATTACK.NONE);
		}
	}

	protected override void _onAnimationEvent() {
		switch(_state) {
		case BOSS_CHITNORQUEEN_STATE.DEAD:
			// NOP
			break;
		}
	}

	/// <summary>
	/// Sets two bullets per shot after the base refresh, so the base values don't replace it.
	/// </summary>
	public override void refreshModsAttack() {
		base.refreshModsAttack();
		_modsAttack.bulletsPerShot = 2;
	}

	/// <summary>
	/// Hitting a wall while flying to the egg spot lands the boss where it is.
	/// </summary>
	protected override void _onWallCollision(float pX, float pY)
	{
		switch (_state)
		{
		case BOSS_CHITNORQUEEN_STATE.FIND_EGG_SPOT:
			_setState(BOSS_CHITNORQUEEN_STATE.LAND);
			break;
		}
	}
}
