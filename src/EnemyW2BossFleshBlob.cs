/*
 * Runs a three-phase boss that sleeps until it sees the player, then makes short charges around
 * its spawn origin that hurt on contact, while component attacks registered per phase fire and
 * slime adds are telegraphed and spawned on a repeating timer. _updateEnemy drives everything each
 * frame: it first checks health against the phase thresholds, then runs the current state. Each
 * phase change goes through _setBossPhase and _doTransition, which freeze the boss in TRANSITION,
 * pause its attacks and telegraph a ring of four adds; when the transition timer runs out the boss
 * returns to AGGRO with the new phase's idle animation. Phase-dependent getters such as
 * _chargeSpeed and _TIMER_HESITATE read _phase on every call, so changing _phase changes behaviour
 * at once.
 */
using UnityEngine;

public class EnemyW2BossFleshBlob : EnemyBossBase {
	private const float _AGGRO_RANGE = 190f;
	private const string _ATTACK_WEIGHT_ID = "bossW2FleshBlobweight";
	private const float _MOVEMENT_SPEED = 22f;

	private BOSS_PHASE _phase;
	private BOSS_ATTACK _attack;
	private BOSSFLESHBLOB_STATE _state;
	private float _rootAngle;
	private float _timerTransition;
	private float _timerTransitionParticle;
	/// <summary>
	/// -1 marks that no charge angle has been picked yet; _calculateNewChargeDest replaces it with
	/// a random angle on first use.
	/// </summary>
	private float _previousChargeAngle;
	private WMPoint _chargeDest;
	private float _cooldownChargeDamage;
	private float _timerHesitate;
	private float _timerStartAttack;
	private WMPoint _addPoint;
	/// <summary>
	/// Set by _spawnAddCircleTelegraphs so that the next add firing in _runAddTimer spawns the
	/// four-point ring instead of one slime; _spawnAddCircle clears it.
	/// </summary>
	protected bool _flagSpawnAddCircle;
	private float _timerAdd;
	/// <summary>
	/// Holds 0 or 1: at 0 the next expiry of _timerAdd telegraphs a new point, and at 1 it fires
	/// the add at the telegraphed point.
	/// </summary>
	private float _fireAddState;
	private float _TIMER_ADD_FREQUENCY;
	private float _TIMER_ADD_TELEGRAPH;

	public EnemyW2BossFleshBlob(float pX, float pY) : base(pX,pY) {
		_pickRandomFacing();
		_animator.speed = 1f;
		// _state already holds its default WAIT, so this call returns at the equality guard and
		// none of the WAIT entry work runs here.
		_setState(BOSSFLESHBLOB_STATE.WAIT);
		_activeOffscreen = true;
		_phase = BOSS_PHASE.PHASE_1;
		// Only TARGET is added to this weight table here, with weight 1.
		SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.TARGET,1,_ATTACK_WEIGHT_ID,false);		
		_flagUnpauseComponentsOnAggro = false;
		_flagSpawnAddCircle = false;
		_timerTransition = 0f;
		_timerTransitionParticle = 0f;
		_cooldownChargeDamage = 0f;
		_previousChargeAngle = -1f;
		_chargeDest = new WMPoint(0f,0f,0f);
		_addPoint = new WMPoint(0f,0f,0f);
		// Higher desecration shortens the add cycle: at desecration 2 adds come every 10 - 0.46 =
		// 9.54 s and are telegraphed for 2 - 0.2 = 1.8 s; the frequency also seeds the first
		// countdown below.
		_TIMER_ADD_FREQUENCY = 10f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.23f);
		_TIMER_ADD_TELEGRAPH = 2f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.1f);
		_timerAdd = _TIMER_ADD_FREQUENCY;
		_fireAddState = 0f;
		_timerHesitate = 1f;
		
		
		ModsAttackInfo modsAttackPhase3 = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsAttackPhase3.bulletsPerShot = 3;
		modsAttackPhase3.shotsPerVolley = 1;
		modsAttackPhase3.fireRate = 1f;
		
		ModsAttackInfo modsPhase2 = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsPhase2.bulletsPerShot = 3;
		modsPhase2.shotsPerVolley = 1 + (int)ConstantsPlayer.instance.gameData.desecration;
		modsPhase2.fireRate = 1 + (int)ConstantsPlayer.instance.gameData.desecration;

		ModsAttackInfo modsPhase3Desec = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsPhase3Desec.bulletsPerShot = 3;
		// The conditional amounts to max(desecration - 1, 0), so desecration 0 or 1 gives one shot
		// per volley and fire rate 2, and desecration 3 gives 3 and 4.
		modsPhase3Desec.shotsPerVolley = 1 + ((int)ConstantsPlayer.instance.gameData.desecration > 0 ? ((int)ConstantsPlayer.instance.gameData.desecration - 1) : 0);
		modsPhase3Desec.fireRate = 2 + ((int)ConstantsPlayer.instance.gameData.desecration > 0 ? ((int)ConstantsPlayer.instance.gameData.desecration - 1) : 0);

		ModsAttackInfo modsPhase2Early = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsPhase2Early.bulletsPerShot = 3;
		modsPhase2Early.shotsPerVolley = 1 + (int)ConstantsPlayer.instance.gameData.desecration;
		modsPhase2Early.fireRate = 1f;

		ModsAttackInfo modsPhase1Desec = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsPhase1Desec.bulletsPerShot = 3;
		modsPhase1Desec.shotsPerVolley = 2 + (int)ConstantsPlayer.instance.gameData.desecration;
		modsPhase1Desec.fireRate = 2 + (int)ConstantsPlayer.instance.gameData.desecration;

		ModsAttackInfo modsPhase1 = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f);
		modsPhase1.bulletsPerShot = 3;
		modsPhase1.shotsPerVolley = 3 + (int)ConstantsPlayer.instance.gameData.desecration;
		modsPhase1.fireRate = 2 + (int)ConstantsPlayer.instance.gameData.desecration;

		// Each phase registers a circle, a spread and an aimed component; phase 1 uses the default
		// trigger and phases 2 and 3 health-third triggers. The circle's time between volleys
		// drops faster in later phases: at desecration 2 it is 2.7, 2.4 and 1.8 s.
		addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, modsPhase2Early, ConstantsBullet.playerMortar, pCustomTimeBetweenVolleys:3f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.15f)),
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, modsAttackPhase3, ConstantsBullet.enemyGreenLarge, pTimerOff:10, pTimerOn:0), 
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, modsAttackPhase3, ConstantsBullet.enemyGreenLarge, pTimerOff:50, pTimerOn:0));
		addPhase(2, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_TOP,
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, modsPhase1Desec, ConstantsBullet.playerMortarChaotic, pCustomTimeBetweenVolleys:3f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.3f)),
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, modsPhase2, ConstantsBullet.enemyGreenLarge, pTimerOff:20 + (ConstantsPlayer.instance.gameData.desecration * 15), pTimerOn:0), 
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, modsPhase2, ConstantsBullet.enemyGreenLarge, pTimerOff:40, pTimerOn:0));
		addPhase(3, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_THIRD_BOTTOM,
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_CIRCLE, modsPhase1, ConstantsBullet.playerMortarChaotic, pCustomTimeBetweenVolleys:3f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.6f)),
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD, modsPhase3Desec, ConstantsBullet.enemyGreenLarge, pTimerOff:20 + (ConstantsPlayer.instance.gameData.desecration * 20), pTimerOn:0), 
			new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, modsPhase3Desec, ConstantsBullet.enemyGreenLarge, pTimerOff:20, pTimerOn:0));
		// Extra aimed component built from _modsAttack, whose values are set in refreshModsAttack.
		addComponentAttack(COMPONENTS_ATTACK.COMP_ATTACK_AIMED, _modsAttack, ConstantsBullet.enemyGreenLarge);
	}

	public override float firingOffsetY {
		get { return -64f; }
	}

	public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_W2_BOSS_FLESHBLOB; }
	protected override bool _doBossAggroSound { get { return true; } }
	protected override SOUND _bossAggroSound() { return SOUND.deathstate_VO_boss_fleshboss_laugh; }
	protected override SOUND _bossDeathSound() { return SOUND.deathstate_VO_boss_fleshboss_death; }
	public override BestiaryData bestiaryData() { bool hasBig = _isBoss(); return new BestiaryData(this.enemyType(),ANIM.Bestiary_w2_fleshbeast,1,10,false,false,2f,hasBig); }
	protected override DROP_TABLE _dropTable() { return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable(); }
	/// <summary>
	/// Phase 3 uses a larger vertical target offset, -32 instead of -16.
	/// </summary>
	protected override int _targetOffsetY() {
		if(_phase == BOSS_PHASE.PHASE_3) { return -32; }
		return -16;
	}
	public override float radius() { return 15f; }
	public override string textTitle() { return "boss_title_w2fleshbeast"; }
	public override string textDesc() { return "boss_desc_w2fleshbeast"; }

	#region telegraphing
	
	/// <summary>
	/// Called every frame during TRANSITION; the 0.1 s particle timer means a 3 s transition spawns
	/// about 30 pairs of blood splat and blood fly particles at random height and depth offsets.
	/// </summary>
	protected internal void _doTransitionAnimation(float dt) {
		_timerTransitionParticle -= dt;
		if(_timerTransitionParticle <= 0f) { 
			_timerTransitionParticle = 0.1f;
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, offsetY:offsetY + SolterexCloud.instance.random.getRandomFloat(-55f,25f), offsetZ:SolterexCloud.instance.random.getRandomFloat(-25f,25f));
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_FLY, offsetY:offsetY + SolterexCloud.instance.random.getRandomFloat(-55f,25f), offsetZ:SolterexCloud.instance.random.getRandomFloat(-25f,25f));
		}
	}
	#endregion telegraphing

	protected override float _tetherRange { get { return 200f; } }
	protected override int _collisionWidth() { return 85; }
	protected override float _getInitialHealth() { return 510f; }
	protected override float _bossZoomOffset() { return 64f; }
	protected override float _desecrationHealthMultiplier { get { return 25f; } }
	/// <summary>
	/// Charge speed rises by 44 per phase, from 66 to 154, and is read each frame by _runMotion.
	/// </summary>
	protected internal float _chargeSpeed { get {
		switch(_phase) {
		case BOSS_PHASE.PHASE_1: return 66f;
		case BOSS_PHASE.PHASE_2: return 110f;
		case BOSS_PHASE.PHASE_3: return 154f;
		default: return 66f;
		}
	} }
	protected override bool _allowRes() { return false; }
	protected override bool _allowFlee() { return false; }

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		// Ignores the passed asset and sprite and always builds the fleshbeast asset with no
		// sprite.
		base._buildAsset(ASSET.EnemyW2BossFleshbeast, pId, SPRITE.NONE);
	}

	private void _doRoar() {
	}
	#region attack properties
	/// <summary>
	/// Per-phase timing and bullet values; each getter rereads _phase, so they follow a phase
	/// change at once.
	/// </summary>
	private float _ATTACK_COOLDOWN { get {
		switch(_phase) {
		case BOSS_PHASE.PHASE_2: return 0.2f;
		case BOSS_PHASE.PHASE_3: return 0.18f;
		default: return 0.25f;
		}
	} }
	private float _ATTACK_WAIT { get {
		switch(_phase) {
		case BOSS_PHASE.PHASE_2: return 0.18f;
		case BOSS_PHASE.PHASE_3: return 0.15f;
		default: return 0.25f;
		}
	} }
	private int _TARGET_NUM_BULLETS { get {
		switch(_phase) {
		case BOSS_PHASE.PHASE_2: return 8;
		case BOSS_PHASE.PHASE_3: return 10;
		default: return 6;
		}
	  } }
	private BulletProp _TARGET_BULLET_TYPE { get { return ConstantsBullet.enemyGreenOblong; } }
	#endregion attack properties

	private void _setBossAttack(BOSS_ATTACK pMode) {
		_attack = pMode;
		switch(_attack) {
		case BOSS_ATTACK.NONE:
		break;
		case BOSS_ATTACK.TARGET:
		break;
		}
	}

	/// <summary>
	/// Called from _setBossPhase after _phase is updated. Setting _timerHesitate to the same 3 s
	/// matters because _runMotion runs only in AGGRO: the full 3 s is still left when the boss
	/// returns to AGGRO, so it stands still for another 3 s before picking a charge destination,
	/// while its attacks unpause after 1 s through _timerStartAttack.
	/// </summary>
	protected void _doTransition() {
		_velocity.to(0f,0f,0f);
		_targetable = false;
		_timerTransition = 3f;
		_timerHesitate = _timerTransition;
		_pauseAllComponentAttacks();
		// The ring is only telegraphed here; _runAddTimer, which keeps running during TRANSITION,
		// spawns it, and at desecration 0 the 2 s telegraph ends before the 3 s transition does.
		_spawnAddCircleTelegraphs();
		_setState(BOSSFLESHBLOB_STATE.TRANSITION);
		ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f, true);
		_doRoar();
	}

	/// <summary>
	/// _addPoint is released after base.dispose runs.
	/// </summary>
	public override void dispose() {
		base.dispose();
		_addPoint = null;
	}

	/// <summary>
	/// State is set to DEAD first so deaggro and the death animation happen before base death
	/// handling.
	/// </summary>
	protected override void _onDeath() {
		_setState(BOSSFLESHBLOB_STATE.DEAD);
		base._onDeath();
	}

	private void _setState(BOSSFLESHBLOB_STATE pState) {
		// Re-entering the current state does nothing, so entry work such as resetting
		// _timerStartAttack happens only on an actual change.
		if(_state == pState) { return; }
		switch(pState) {
		case BOSSFLESHBLOB_STATE.WAIT:
			_onDeaggro();
			_animateToPhase();
			_velocity.to(0f,0f,0f);
		break;
		case BOSSFLESHBLOB_STATE.AGGRO:
			_targetable = true;
			_timerStartAttack = 1f;
			_onAggro();
		break;
		// TRANSITION has no entry work here; _doTransition does the setup before calling this.
		case BOSSFLESHBLOB_STATE.TRANSITION:
		break;
		case BOSSFLESHBLOB_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate("dead");
		break;
		}
		_state = pState;
	}

	/// <summary>
	/// _phase is assigned before _doTransition so that later reads, such as _animateToPhase at the
	/// end of the transition, see the new phase.
	/// </summary>
	private void _setBossPhase(BOSS_PHASE pPhase) {
		_phase = pPhase;
		switch(_phase) {
		case BOSS_PHASE.PHASE_1:
		break;
		case BOSS_PHASE.PHASE_2:
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_fleshboss_transition_first, 1f, true, false, false, 1f); 
			_doTransition();
		break;
		case BOSS_PHASE.PHASE_3:
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_fleshboss_transition_second, 1f, true, false, false, 1f); 
			_doTransition();
		break;
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);
		// Only one phase step can happen per frame: a hit that takes health from above 66% to
		// below 33% moves to phase 2 this frame and to phase 3 on the next, running _doTransition
		// twice and restarting its 3 s timer. If _baseHealth were 510, phase 2 starts below 336.6
		// and phase 3 below 168.3.
		switch(_phase) {
		case BOSS_PHASE.PHASE_1:			
			if(_health < _baseHealth * 0.66f) {
				_setBossPhase(BOSS_PHASE.PHASE_2);
			}
		break;
		case BOSS_PHASE.PHASE_2:			
			if(_health < _baseHealth * 0.33f) {
				_setBossPhase(BOSS_PHASE.PHASE_3);
			}
		break;
		}
		switch(_state) {
		case BOSSFLESHBLOB_STATE.WAIT:
			// Aggro needs all three: the player within 190 units, a clear tiled line of sight, and
			// the boss visible.
			if(_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x,_pos.y,_player.pos) && _isVisible()) {
				_doRoar();
				ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
				_setState(BOSSFLESHBLOB_STATE.AGGRO);
			}
		break;
		case BOSSFLESHBLOB_STATE.TRANSITION:
			_doTransitionAnimation(dt);
			_timerTransition -= dt;
			// When the timer expires the boss bursts particles, switches to the new phase's idle
			// animation and returns to AGGRO, whose entry makes it targetable again and restarts
			// the 1 s attack delay.
			if(_timerTransition < 0f) {
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_fleshboss_flesh_explode, 1f, true, false, false, 1f);
				ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 10);
				ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.GIB_MEAT, float.NegativeInfinity, 10, _pos.x, _pos.y, 0f, 0f, -45f);
				_animateToPhase();
				ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
				_setState(BOSSFLESHBLOB_STATE.AGGRO);
			}
			_runAddTimer(dt);
		break;
		case BOSSFLESHBLOB_STATE.AGGRO:
			// Counts down once after each entry to AGGRO; component attacks stay paused until it
			// reaches zero.
			if(_timerStartAttack > 0f) {
				_timerStartAttack -= dt;
				if(_timerStartAttack <= 0f) {
					_unpauseAllComponentAttacks();
				}
			}
			_runAttack(dt);
			_runMotion(dt);
			_runAddTimer(dt);
			_facePlayer = true;
		break;
		}
	}

	/// <summary>
	/// Cycles in two steps. At desecration 0: after 10 s a random point within ±80 x and ±180 y of
	/// _origin is telegraphed, and 2 s later a slime is fired there, which restarts the 10 s wait.
	/// </summary>
	private void _runAddTimer(float dt) {
		_timerAdd -= dt;
		if(_timerAdd < 0f) {
			if(_fireAddState == 0f) {
				_fireAddState = 1f;
				_addPoint.toPoint(_origin);
				_addPoint.addTo(SolterexCloud.instance.random.getRandomFloat(-80f,80f),SolterexCloud.instance.random.getRandomFloat(-180,180));
				_fireAddTelegraph(_addPoint);
			} else {
				_fireAddState = 0f;
				// A pending ring from _spawnAddCircleTelegraphs takes the place of the single add.
				if(_flagSpawnAddCircle) {
					_spawnAddCircle();
				} else {
					_fireAdd(_addPoint);
				}
			}
		}
	}

	/// <summary>
	/// Each call resets _timerAdd, so when several telegraphs are fired in a row only the last
	/// reset counts.
	/// </summary>
	private void _fireAddTelegraph(WMPoint pPos) {
		ConstantsEvent.instance.spawnParticle(pPos, PARTICLE_TYPE.FIRE_GREEN_LOOP);
		_timerAdd = _TIMER_ADD_TELEGRAPH;
	}

	/// <summary>
	/// Each add restarts the full _TIMER_ADD_FREQUENCY wait.
	/// </summary>
	private void _fireAdd(WMPoint pPos) {
		_fireBulletAtPoint(ConstantsBullet.enemySpawnSlimeRed,pPos);
		_timerAdd = _TIMER_ADD_FREQUENCY;
	}

	private int _CIRCLE_SUMMON_COUNT { get { return 4;} }
	/// <summary>
	/// Places four adds 120 units from the boss's current position, rotating the offset by 90
	/// degrees between them. The step uses integer division 360/_CIRCLE_SUMMON_COUNT, so it is
	/// always a whole number of degrees.
	/// </summary>
	private void _spawnAddCircle() { 
		_workPoint.to(120f,0f,0f);
		for(int i = 0; i < _CIRCLE_SUMMON_COUNT; i++) {
			_fireAdd(new WMPoint(_pos.x + _workPoint.x,_pos.y + _workPoint.y,0f));
			_workPoint.rotate(360/_CIRCLE_SUMMON_COUNT);
		}
		_flagSpawnAddCircle = false;
	}

	/// <summary>
	/// Uses the same positions as _spawnAddCircle for the telegraphs and sets _fireAddState to 1,
	/// so the next timer expiry spawns instead of telegraphing.
	/// </summary>
	private void _spawnAddCircleTelegraphs() {
		_fireAddState = 1f;
		_workPoint.to(120f,0f,0f);
		for(int i = 0; i < _CIRCLE_SUMMON_COUNT; i++) {
			_fireAddTelegraph(new WMPoint(_pos.x + _workPoint.x,_pos.y + _workPoint.y,0f));
			_workPoint.rotate(360/_CIRCLE_SUMMON_COUNT);
		}
		_flagSpawnAddCircle = true;
	}

	private void _animateToPhase() {
		if(_phase == BOSS_PHASE.PHASE_1) {
			animate("idle1");
		} else if(_phase == BOSS_PHASE.PHASE_2) {
			animate("idle2");
		} else if(_phase == BOSS_PHASE.PHASE_3) {
			animate("idle3");
		}
	}

	/// <summary>
	/// While _timerHesitate is positive the boss does not move; on the frame it runs out a new
	/// destination is picked and the charge starts in that same frame. Contact within 10 units
	/// deals damage, and arriving within 8 units of the destination stops the boss and starts a new
	/// hesitation.
	/// </summary>
	private void _runMotion(float dt) {
		// The damage cooldown only runs while motion is updated, that is in AGGRO.
		_cooldownChargeDamage -= dt;
		if(_timerHesitate > 0f) {
			_timerHesitate -= dt;
			if(_timerHesitate <= 0f) {
				_calculateNewChargeDest();
			} else {
				return;
			}
		}
		_trackAngle(dt,_calcDigDestAngle(),_chargeSpeed);
		if(_quickIsPlayerInRange(_CHARGE_DAMAGE_RANGE)) {
			_onChargeDamage();
		}
		if(_quickIsPointInRange(_chargeDest,_CHARGE_DEST_CLOSE_THRESHOLD)) {
			_velocity.to(0f,0f,0f);
			_timerHesitate = _TIMER_HESITATE;
		}
	}

	/// <summary>
	/// Damage is 1 + desecration, at most once per 1.2 s; at desecration 2 each hit deals 3.
	/// </summary>
	protected virtual void _onChargeDamage() {
		if(_cooldownChargeDamage <= 0f) {
			_cooldownChargeDamage = _CHARGE_DAMAGE_COOLDOWN;
			_dealDamageToPlayer(_CHARGE_ATTACK_DAMAGE + (float)ConstantsPlayer.instance.gameData.desecration);
		}
	}

	private float _CHARGE_DAMAGE_RANGE { get { return 10f; } }
	protected float _CHARGE_ATTACK_DAMAGE { get { return 1f; } }
	private float _CHARGE_DEST_CLOSE_THRESHOLD { get { return 8f; } }
	private float _CHARGE_DAMAGE_COOLDOWN { get { return 1.2f; } }
	/// <summary>
	/// Each read draws a new random value. At desecration 0 phase 1 pauses 1.8 to 3 s and phase 2
	/// 1.1 to 2.2 s; at desecration 2 the phase 1 upper bound drops to 2.34. Phase 3 always pauses
	/// 0.4 s.
	/// </summary>
	private float _TIMER_HESITATE { get { switch(_phase) {
		case BOSS_PHASE.PHASE_1: return SolterexCloud.instance.random.getRandomFloat(1.8f, Mathf.Max(3f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.33f),1.5f));
		case BOSS_PHASE.PHASE_2: return SolterexCloud.instance.random.getRandomFloat(1.1f, Mathf.Max(2.2f - ((float)ConstantsPlayer.instance.gameData.desecration * 0.28f),1.1f));
		case BOSS_PHASE.PHASE_3: return 0.4f;
		default: return 1.5f;
		}
	 } }
	/// <summary>
	/// Destinations are a unit vector scaled to 20 to 55 units from _origin, so charges stay near
	/// the spawn point. The first call uses a random angle; later calls add 120 to 230 degrees to
	/// _previousChargeAngle, which is never wrapped to 360.
	/// </summary>
	private void _calculateNewChargeDest() {
		_workPoint.to(1f,0f,0f);
		if(_previousChargeAngle < 0f) {
			_previousChargeAngle = SolterexCloud.instance.random.getRandomFloat(0f,360f);
			_workPoint.rotate(_previousChargeAngle);
		} else {
			_workPoint.rotateTo(_previousChargeAngle);
			_previousChargeAngle += SolterexCloud.instance.random.getRandomFloat(120f,230f);
			_workPoint.rotate(_previousChargeAngle);
		}
		_workPoint.multiply(SolterexCloud.instance.random.getRandomFloat(20f,55f));
		_chargeDest.to(_origin.x + _workPoint.x, _origin.y + _workPoint.y, 0f);
	}
	/// <summary>
	/// Feeds _trackAngle in _runMotion; the angle comes from _chargeDest and the current position.
	/// </summary>
	public float _calcDigDestAngle() {
		return WMMath.angleBetweenPoints(_chargeDest, _pos);
	}
	

	private void _runAttack(float dt) {
		
	}

	protected override void _onAnimationEvent() {
		switch(_state) {
		case BOSSFLESHBLOB_STATE.DEAD:
		break;
		}
	}

	/// <summary>
	/// Applies to the _modsAttack aimed component added in the constructor: 5 shots per volley, 4
	/// bullets per shot or 5 with any desecration, and a fire rate equal to desecration.
	/// </summary>
	public override void refreshModsAttack() {
		base.refreshModsAttack();
		_modsAttack.shotsPerVolley = 5;
		_modsAttack.bulletsPerShot = 4 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 1 : 0);
		_modsAttack.fireRate = ConstantsPlayer.instance.gameData.desecration;
	}

	/// <summary>
	/// WAIT is first and therefore the default value of _state.
	/// </summary>
	private enum BOSSFLESHBLOB_STATE {
		WAIT,
		AGGRO,
		TRANSITION,
		DEAD
	}
	private enum BOSS_ATTACK {
		NONE,
		TARGET,
	}
	private enum BOSS_PHASE {
		PHASE_1,
		PHASE_2,
		PHASE_3,
	}

}
