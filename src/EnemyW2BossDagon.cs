/// <summary>
/// Drives a boss through a cycle of surfacing and burrowing under water, with a second, harsher
/// phase once its health falls below half. _updateEnemy runs the loop. WAIT lasts until the boss is
/// visible. AGGRO then tracks the player and fires bullets until _timerDig runs out. After that,
/// DIG_IN, DIG (swimming to _digDest) and DIG_OUT follow, with animation events moving it from
/// DIG_IN to DIG and from DIG_OUT back to AGGRO. _counterDig and _timerDig are shared by _setState
/// and _updateEnemy and decide how many quick digs happen in a row before a long surfaced pause.
/// While aggroed, ambush fish are spawned around the origin on a fixed timer.
/// </summary>
public class EnemyW2BossDagon : EnemyBossBase {
	private enum BOSS_PHASE {
		PHASE_1,
		PHASE_2,
	}
	private enum _BOSS2_STATE {
		WAIT,
		AGGRO,
		DEAD,
		DIG_IN,
		DIG,
		DIG_OUT,
	}
	private enum BOSS_ATTACK {
		NONE,
		TARGET,
		EMERGE,
	}
	
	private const float _AGGRO_RANGE = 180;
	private const float _ATTACK_WAIT = 2;
	private const string _ATTACK_WEIGHT_ID = "bossw2bossfishweight";
	private const float _MOVEMENT_SPEED = 22;
	private const float _TRAP_SPAWN_RANGE = 120;
	/// <summary>
	/// Seconds between splash particles spawned while the boss swims underground.
	/// </summary>
	private const float _SPLASH_TIME = 0.25f;
	
	private BOSS_PHASE _phase;
	
	private BOSS_ATTACK _attack;
	private _BOSS2_STATE _state = _BOSS2_STATE.WAIT;
	
	private float _attackCooldown;
	private float _trapCooldown;
	private int _attackCount;
	private float _rootAngle = 0;
	private float _timerDig;
	/// <summary>
	/// Counts dig-outs since the last long pause; the value 99 marks that the boss has never been
	/// aggroed.
	/// </summary>
	private float _counterDig;
	
	private WMPoint _digDest;
	
	private float _cooldownDigDamage = 0;
	
	/// <summary>
	/// Heading in degrees of the last phase-one dig; a negative value means no dig has happened
	/// yet.
	/// </summary>
	private float _previousDigAngle;
	/// <summary>
	/// Starts negative so the first DIG frame spawns a splash at once.
	/// </summary>
	private float _splashTime;
	
	/// <summary>
	/// Both dig speeds grow with desecration; for example, desecration 2 gives 90 + 30 = 120 in
	/// phase one and 170 + 20 = 190 in phase two.
	/// </summary>
	private float _MOVEMENT_SPEED_DIG;
	private float _MOVEMENT_SPEED_DIG_PHASE2;

	public EnemyW2BossDagon(float pX,float pY):base(pX,pY) {
		_pickRandomFacing();
		
		_animator.speed = 1;
		
		_attackCooldown = _ATTACK_WAIT;
		
		_setState(_BOSS2_STATE.WAIT);
		
		_activeOffscreen = true;
		
		_phase = BOSS_PHASE.PHASE_1;
		
		// The 99 sentinel makes the first AGGRO entry use a 5 second opening timer instead of the
		// dig-cycle timers.
		_counterDig = 99;
		_timerDig = _TIME_BETWEEN_DIG;
		
		_trapCooldown = _TIME_BETWEEN_TRAPS;
		
		_digDest = new WMPoint();
		
		_cooldownDigDamage = 0;
		
		_previousDigAngle = -1;
		_splashTime = -1;
		
		_MOVEMENT_SPEED_DIG = 90 + ConstantsPlayer.instance.gameData.desecration * 15;
		_MOVEMENT_SPEED_DIG_PHASE2 = 170 + (ConstantsPlayer.instance.gameData.desecration * 10);
		
		// TARGET is the only attack weighted here, so leaving NONE in _runAttack draws from this
		// table.
		SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT_ID);
		SolterexCloud.instance.random.addWeight(BOSS_ATTACK.TARGET,1.0f,_ATTACK_WEIGHT_ID);
	}
	public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_W2_BOSS_DAGON; }
	public override BestiaryData bestiaryData() { var boss = _isBoss(); return new BestiaryData(enemyType(),ANIM.Bestiary_w2_boss_fish,1,15,true,false,2,boss); }
	protected override float _tetherRange { get { return -1; } }
	
	public override string textTitle() { return "boss_title_w2dagon"; }
	public override string textDesc() { return "boss_desc_w2dagon"; }

	protected override SOUND _bossAggroSound() { return SOUND.deathstate_VO_boss_fish_laugh; }
	protected override SOUND _bossDeathSound() { return SOUND.deathstate_VO_boss_fish_death; }
	protected override DROP_TABLE _dropTable() { return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable(); }
	protected override void _doDeathEffect(float pAngle = float.PositiveInfinity) {
		_doRoar();
		ConstantsEvent.instance.spawnParticle(_pos,PARTICLE_TYPE.BLOOD_SPLAT,float.NegativeInfinity,15,0,0,0,-16);
		ConstantsEvent.instance.spawnParticle(_pos,PARTICLE_TYPE.BLOOD_FLY,float.NegativeInfinity,6,0,0,0,-16);
		ConstantsEvent.instance.screenShake(90,2,10,50);
	}
	protected override void _buildAsset(ASSET pAsset,string pId,SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld2Boss,pId,SPRITE.NONE);
	}

	private void _doRoar() {
		
	}

	private float _ATTACK_COOLDOWN { get {
		switch(_phase) {
			default: return 0.23f;
			case BOSS_PHASE.PHASE_2: return 0.16f;
		}
	}}
	private float _DIG_DAMAGE_RANGE { get {
		return 32; }}
	private float _DIG_DAMAGE_COOLDOWN { get { return 1.2f; }}
	protected float _DIG_ATTACK_DAMAGE { get { return 1; }}
	private float _TIME_BETWEEN_DIG { get {return 10; }}
	private float _TIME_BETWEEN_TRAPS { get {return 5; }}
	private int _DIG_COUNT { get { switch(_phase) {
			default: return 3;
			case BOSS_PHASE.PHASE_2: return 5;
		}
		}
	}
	private int _TRAP_COUNT { get { switch(_phase) {
			default: return 2;
			case BOSS_PHASE.PHASE_2: return 4;
		}
		}
	}
	private int _TARGET_NUM_BULLETS { get { switch(_phase) {
			default: return 6;
			case BOSS_PHASE.PHASE_2: return 10;
		}
		}
	}
	private BulletProp _TARGET_BULLET_TYPE { get { return ConstantsBullet.enemyGreenOblong;}}
	
	private float _DIG_DEST_CLOSE_THRESHOLD { get { return 5;}}

	/// <summary>
	/// _attackCooldown defaults to -1, so TARGET fires on the next _runAttack call. NONE waits 2
	/// seconds, and EMERGE uses 0, which also goes negative after one frame.
	/// </summary>
	private void _setBossAttack(BOSS_ATTACK pMode) {
		_attack = pMode;
		_attackCooldown = -1;
		
		switch(pMode) {
			case BOSS_ATTACK.NONE: _attackCooldown = 2; break; // to match _ATTACK_WAIT
			case BOSS_ATTACK.TARGET: _attackCount = _TARGET_NUM_BULLETS; break;
			case BOSS_ATTACK.EMERGE: _attackCooldown = 0; _attackCount = 0; break;
		}
	}
	private void _setState(_BOSS2_STATE pState) {
		// Entering the current state again does nothing, so entry effects such as the _counterDig
		// increment cannot repeat.
		if(_state == pState) { return; }
		_state = pState;
		
		switch(pState) {
			case _BOSS2_STATE.WAIT:
				_onDeaggro();
				animate(ANIM.EnemyWorld2Boss_idle);
				_velocity.to(0,0,0);
				break;
			case _BOSS2_STATE.AGGRO:
				animate(ANIM.EnemyWorld2Boss_idle);
				_onAggro();
				
				_targetable = true;
				
				// In phase one, the first aggro waits 5 seconds. Each following dig-out resurfaces
				// for only 0.3 seconds with an EMERGE ring, until _counterDig reaches 3. Then the
				// timer resets to 10 seconds and the count restarts.
				if(_counterDig == 99) {
					_timerDig = 5;
					_counterDig = 0;
				} else if(_counterDig >= _DIG_COUNT) {
					_timerDig = _TIME_BETWEEN_DIG;
					_counterDig = 0;
					_setBossAttack(BOSS_ATTACK.EMERGE);
				} else {
					_timerDig = 0.3f;
					_setBossAttack(BOSS_ATTACK.EMERGE);
				}
				
				break;
			case _BOSS2_STATE.DEAD:
				_onDeaggro();
				_targetable = false;
				animate(ANIM.EnemyWorld2Boss_dead);
				break;
			case _BOSS2_STATE.DIG_IN:
				animate(ANIM.EnemyWorld2Boss_dive_down);
				_velocity.to(0,0,0);
				break;
			case _BOSS2_STATE.DIG:
				animate(ANIM.EnemyWorld2Boss_under);
				_targetable = false;
				_cooldownDigDamage = 0;

				// In phase one, the destination lies 80 to 140 units from the origin. After the
				// first random heading, each dig turns a further 120 to 230 degrees, so the boss
				// crosses to a far side of the arena.
				switch(_phase) {
					default: // is phase one
						_workPoint.to(1,0,0);
						
						if(_previousDigAngle < 0) {
							_previousDigAngle =  SolterexCloud.instance.random.getRandomFloat(0,360);
							_workPoint.rotate(_previousDigAngle);
							// do position calculation selection
						} else {
							_previousDigAngle += SolterexCloud.instance.random.getRandomFloat(120f,230);
							_workPoint.rotateTo(_previousDigAngle);
						}
						_workPoint.multiply(SolterexCloud.instance.random.getRandomFloat(80,140));
						_digDest.to(_origin.x + _workPoint.x,_origin.y + _workPoint.y,0);
						
					break;
					
					// In phase two, the boss aims straight at the player and overshoots by 100
					// units past the player's current distance.
					case BOSS_PHASE.PHASE_2:
						_workPoint.to(1,0,0);
						_workPoint.rotate(_calcPlayerAngle());
						_workPoint.multiply(_quickGetPlayerRange() + 100);
						_digDest.to(_pos.x + _workPoint.x,_pos.y + _workPoint.y,0);
						// do position calculation target
					break;
				}
				break;
			case _BOSS2_STATE.DIG_OUT:
				ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x - 26, _pos.y + 4,0),PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT,0,1,0,0,0,6);
				ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x - 10, _pos.y + 14,0),PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT,0,1,0,0,0,6);
				ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x + 10, _pos.y + 14,0),PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT,0,1,0,0,0,6);
				ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x + 26, _pos.y - 4,0),PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT,0,1,0,0,0,6);

				_velocity.to(0,0,0);
				// This increment is read by the AGGRO entry to choose between a short resurfacing
				// and the long pause.
				_counterDig++;
				animate(ANIM.EnemyWorld2Boss_dive_up);
				break;
		}
	}
	private void _setBossPhase(BOSS_PHASE pPhase) {
		_phase = pPhase;
		
		switch(_phase) {
			case BOSS_PHASE.PHASE_1:
				break;
			case BOSS_PHASE.PHASE_2:
				_doRoar();
				ConstantsEvent.instance.screenShake(0,1,10,50);
				
				break;
		}
	}
	
	protected override int _collisionWidth() { return 32; }
	
	/// <summary>
	/// Gives 500 health, or 650 when any desecration is active.
	/// </summary>
	protected override float _getInitialHealth() { return 500 + (ConstantsPlayer.instance.gameData.desecration > 0?150:0); }
	protected override bool _allowRes() { return false; }
	protected override bool _allowFlee() { return false; }
	protected override bool _allowKnockback() { return false; }
	protected override bool _allowRoot() { return false; }
	protected override bool _allowSlow() { return false; }
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);
		
		switch(_phase) {
			case BOSS_PHASE.PHASE_1:
				// The switch to phase two only goes one way, since PHASE_2 never changes phase
				// again.
				if(_health < _baseHealth * 0.5f) {
					_setBossPhase(BOSS_PHASE.PHASE_2);
				}
				break;
			case BOSS_PHASE.PHASE_2: 
				break;
		}
		
		if(_cooldownDigDamage > 0) {
			_cooldownDigDamage -= dt;
		}
		
		if(_flagAggro && _state != _BOSS2_STATE.DEAD) {
			_trapCooldown -= dt;
			
			if(_trapCooldown < 0) {
				_onTrapTrigger();
				_trapCooldown = _TIME_BETWEEN_TRAPS;
			}
		}
		
		// Contact damage is checked in every state, surfaced or underground. _cooldownDigDamage
		// limits it to one hit per 1.2 seconds.
		if(_quickIsPlayerInRange(_DIG_DAMAGE_RANGE)) {
			_onDigDamage();
		}
		
		switch(_state) {
			case _BOSS2_STATE.WAIT:
				if(_isVisible()) {
					_doRoar();
					ConstantsEvent.instance.screenShake(90,2,10,50);
					_setState(_BOSS2_STATE.AGGRO);
				}
				break;
			case _BOSS2_STATE.AGGRO:
				_timerDig -= dt;
				
				// The dig starts only when the timer runs out; until then the boss attacks.
				if(_timerDig <= 0) {
					_setState(_BOSS2_STATE.DIG_IN);
				} else {
					_runAttack(dt);
				
					// The boss only walks toward the player between attacks; while TARGET or
					// EMERGE is active it stands still.
					switch(_attack) {
						case BOSS_ATTACK.NONE:
							_dumbTrackPlayer(dt,_MOVEMENT_SPEED,0);
							_facePlayer = true;
							break;
						default: _velocity.to(0,0,0); break;
					}
				}
				break;
			case _BOSS2_STATE.DIG:
				_splashTime -= dt;
				
				if(_splashTime < 0) {
					_splashTime = _SPLASH_TIME;
					
					ConstantsEvent.instance.spawnParticle(new WMPoint(_pos.x,_pos.y,0),
						PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT,0,1,0,-3,0,6);
				}
				
				var spd = _MOVEMENT_SPEED_DIG;
				
				if(_phase == BOSS_PHASE.PHASE_2) {
					spd = _MOVEMENT_SPEED_DIG_PHASE2;
				}
				
				// A true result from tracking ends the dig and surfaces the boss.
				if(_dumbTrackPoint(dt,_digDest,spd,0)) {
					_setState(_BOSS2_STATE.DIG_OUT);
				}
				break;
		}
	}
	/// <summary>
	/// Hitting a wall while underground ends the dig early. It also shakes the screen and knocks
	/// the player back 100 units away from the boss.
	/// </summary>
	protected override void _onWallCollision(float pX,float pY) {
		switch(_state) {
			case _BOSS2_STATE.DIG:
				OverlayManager.instance.addExplosionShockwave(pos,0.05f);
				ConstantsEvent.instance.screenShake(90,0.5f,8,70);
				_player.takeInteraction(InteractionPacket.pass(INTERACTION.KNOCKBACK,"angle",_calcPlayerAngle(),"amt",100.0f));
				_setState(_BOSS2_STATE.DIG_OUT);
				
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_fish_wall ,0.5f,true);
				break;
		}
	}
	/// <summary>
	/// Deals the dig damage and a 200-unit knockback, then starts the 1.2 second cooldown.
	/// </summary>
	protected virtual void _onDigDamage() {
		if(_cooldownDigDamage <= 0) {
			_cooldownDigDamage = _DIG_DAMAGE_COOLDOWN;
			_dealDamageToPlayer(_DIG_ATTACK_DAMAGE);
			
			_player.takeInteraction(InteractionPacket.pass(INTERACTION.KNOCKBACK,"angle",_calcPlayerAngle(),"amt",200.0f));
		}
	}
	/// <summary>
	/// Each trigger spawns _TRAP_COUNT ambush fish at uniform random points in a 240-unit square
	/// centered on the origin, with one splash sound per fish.
	/// </summary>
	protected virtual void _onTrapTrigger() {
			
		for (int i = 0; i < _TRAP_COUNT; i++)
		{
			_workPoint.to(SolterexCloud.instance.random.getRandomFloat(_origin.x - _TRAP_SPAWN_RANGE,
				_origin.x + _TRAP_SPAWN_RANGE),
				SolterexCloud.instance.random.getRandomFloat(_origin.y - _TRAP_SPAWN_RANGE,
				_origin.y + _TRAP_SPAWN_RANGE));
			ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W2_AMBUSH_FISH,
				_workPoint.x,_workPoint.y,PARTICLE_TYPE.SPLASH_WATER_GREEN_SHORT);
			
			// play splash
			SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_enemies_splash ,0.6f);
		}
		
	}
	private void _runAttack(float dt) {
		_attackCooldown -= dt;
		
		// Nothing happens until the cooldown goes negative; after that, every attack step waits
		// _ATTACK_COOLDOWN seconds.
		if(_attackCooldown >= 0) { return; }
		_attackCooldown = _ATTACK_COOLDOWN;
		
		switch(_attack) {
			case BOSS_ATTACK.NONE: 
				// Choosing from NONE returns at once, so it neither fires nor uses up
				// _attackCount.
				_setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_ATTACK>(_ATTACK_WEIGHT_ID));
				return;
			case BOSS_ATTACK.TARGET: 
				_fireBulletAtTarget(_TARGET_BULLET_TYPE,_player,projectileSpawnOffsetX,projectileSpawnOffsetY);
				_facePlayer = true;
				break;
			case BOSS_ATTACK.EMERGE:
				// The ring is spaced evenly; for example, desecration 3 gives 18 bullets 20
				// degrees apart, from 20 to 360 degrees.
				var rootAngle = 360f;
				var bulletAngle = 0f;
				var count = 12 + ConstantsPlayer.instance.gameData.desecration * 2;
				
				rootAngle = 360f / count;
				
				for(var z = 0; z < count; z++) {
					bulletAngle += rootAngle;
					_fireBulletAngle(_TARGET_BULLET_TYPE,bulletAngle,projectileSpawnOffsetX,projectileSpawnOffsetY);
				}
				break;
		}
		
		// The check reads the count before the decrement, so TARGET with a count of 6 fires 7
		// shots, and EMERGE with 0 fires one ring before returning to NONE.
		if(_attackCount-- <= 0) {
			_setBossAttack(BOSS_ATTACK.NONE);
		}
	}
	protected override void _onDeath() {
		// The state is set to DEAD before the base death handling runs, so the boss stops being
		// targetable and plays its dead animation.
		_setState(_BOSS2_STATE.DEAD);
		base._onDeath();
	}
	/// <summary>
	/// Animation events finish the dive transitions: the end of the dive-down starts DIG, and the
	/// end of the dive-up returns to AGGRO.
	/// </summary>
	protected override void _onAnimationEvent() {
		switch(_state) {
			case _BOSS2_STATE.DIG_IN: _setState(_BOSS2_STATE.DIG); break;
			case _BOSS2_STATE.DIG_OUT: _setState(_BOSS2_STATE.AGGRO); break;
			case _BOSS2_STATE.DEAD: break;
		}
	}
}
