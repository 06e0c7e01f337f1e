/*
 * Runs the queen boss of a two-boss fight: she waits until the player is close and visible, then
 * cycles between slowly tracking the player and one of two weighted-random attacks. Each attack
 * opens with a short dash, away from the player for the bullet ring and toward them for the
 * kisses, and then fires volleys until its count runs out. Falling health moves her through three
 * phases, which change the bullet pattern. She is linked to a prince she spawns beside herself:
 * her aggro, her third phase and her death are passed on to him through twinBrother, and
 * twinDamage takes damage from outside.
 */
using UnityEngine;

public class EnemyW4BossQueen : EnemyBossBase {
	// init
	private const float _AGGRO_RANGE = 150;
	private const float _ATTACK_WAIT = 1f;
	private const float _RES_DISTANCE = 150f;

	/// <summary>
	/// Key for the weighted pick set up in the constructor and read by _runAttack when no attack is
	/// active.
	/// </summary>
	private const string _ATTACK_WEIGHT = "boss4queenweight";
	
	// attack
	private enum BOSS4_QUEEN_STATE {
		WAIT, AGGRO, DASH, DEAD
	}
	
	private enum BOSS_QUEEN_ATTACK {
		NONE, BULLET_PATTERN, KISS
	}

	private enum BOSS_QUEEN_PHASE {
		PHASE_1, PHASE_2, PHASE_3
	}
	private BOSS_QUEEN_PHASE _phase;

	private BOSS_QUEEN_ATTACK _attack;

	private BOSS4_QUEEN_STATE _state;
	private float _attackCooldown;
	private int _attackCount;
	private int _bigBulletCount;
	
	/// <summary>
	/// Seconds until the next _runAttack step, chosen by the current attack. Between volleys this
	/// is the gap between shots; while no attack is active it is the rest before the next pick, 2s
	/// above desecration 1 and 3s otherwise.
	/// </summary>
	private float _ATTACK_COOLDOWN {
		get {
			switch (_attack) {
				case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
					return 0.3f;
				case BOSS_QUEEN_ATTACK.KISS:
					return 0.75f;

				default:
					return ConstantsPlayer.instance.gameData.desecration > 1 ? 2f : 3f;
			}
		}
	}
	private const float _MOVEMENT_SPEED = 30f;
	private float _BIG_BULLET_DELAY {
		get {
			switch (_phase) {
				case BOSS_QUEEN_PHASE.PHASE_2: return 0.2f;
				case BOSS_QUEEN_PHASE.PHASE_3: return 0.3f;
				default: return 1f;
			}
		}
	}
	private int _BIG_BULLET_MAX_BEFORE_BREAK { get { return 5; } }
	private int _CIRCLE_NUM_ANGLES {
		get {
			switch (_phase) {
				case BOSS_QUEEN_PHASE.PHASE_2: return 3;
				case BOSS_QUEEN_PHASE.PHASE_3: return 5;
				default: return 5;
			}
		}
	}
	private bool _holdAttack;
	private float _deceleration;
	private float _dashSpeed;
	private float _dashAngle;

	/// <summary>
	/// Read without a null check when she aggros, enters phase 3 and dies, so it must hold the
	/// prince before any of those happen.
	/// </summary>
	public static EnemyW4BossPrince twinBrother;


	/// <summary>
	/// The 1s initial cooldown only starts counting once she is aggroed. The attack weights are
	/// registered here (bullet ring 4, kiss 5), she is recorded as the prince's twin, and the
	/// prince is spawned 50 units to her left.
	/// </summary>
	public EnemyW4BossQueen(float pX, float pY) : base(pX, pY) {
		_pickRandomFacing();
		_animator.speed = 1f;
		
		_holdAttack = false;
		_attackCooldown = _ATTACK_WAIT;
		_setState(BOSS4_QUEEN_STATE.WAIT);
		_activeOffscreen = true;

		_phase = BOSS_QUEEN_PHASE.PHASE_1;

		SolterexCloud.instance.random.startWeight(_ATTACK_WEIGHT);
		SolterexCloud.instance.random.addWeight(BOSS_QUEEN_ATTACK.BULLET_PATTERN, 4, _ATTACK_WEIGHT);
		SolterexCloud.instance.random.addWeight(BOSS_QUEEN_ATTACK.KISS, 5, _ATTACK_WEIGHT);

		_dashSpeed = 0f;
		_deceleration = 0f;
		_dashAngle = 0f;

		EnemyW4BossPrince.twinSister = this;

		_workPoint.to(_pos.x - 50f, _pos.y, 0f);
		ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W4_BOSS_PRINCE, _workPoint.x, _workPoint.y, PARTICLE_TYPE.NONE, false, false, null);


	}
	
	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W4_BOSS_QUEEN;
	}
	public override BestiaryData bestiaryData() {
		bool boss = _isBoss();
		return new BestiaryData(enemyType(), ANIM.Bestiary_w4_boss_queen_idle, 1, 10, false, false, 2f, boss);
	}
	protected override float _tetherRange {
		get {
			return -1f;
		}
	}
	public override bool hasShadow { 
		get { 
			return true; 
		} 
	}
	protected override int _collisionWidth() {
		return 45;
	}
	protected override float _getInitialHealth() {
		return 550;
	}
	protected override bool _allowRes() {
		return false;
	}
	protected override bool _allowFlee() { 
		return false; 
	}
	protected override bool _useBossCamera { get { return false; } }
	protected override DROP_TABLE _dropTable() {
		return ConstantsLevel.instance.getWorldDef(ConstantsPlayer.instance.gameData.currentWorld).defaultBossDropTable();
	}

	protected override SOUND _bossAggroSound() {
		return SOUND.deathstate_VO_boss_crystalskeletons_minis_laugh;
	}
	protected override SOUND _bossDeathSound() {
		return SOUND.deathstate_VO_boss_crystalskeletons_big_death;
	}
	protected override void _doDeathEffect(float pAngle = float.PositiveInfinity) {
		_doRoar();
		ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);


	}

	/// <summary>
	/// Every time the particle timer runs out during the death animation, this spawns a blood splat
	/// and an orange heart, each jittered ±15 horizontally and up to 25 above offsetY, plus a green
	/// flame jittered only vertically.
	/// </summary>
	protected override void _doSpecialDeathAnimation(float dt) {
		_deathParticleTimer -= dt;
		if (_deathParticleTimer <= 0) {
			_deathParticleTimer = _deathParticleTimerMax;
			float particleOffsetY = offsetY + SolterexCloud.instance.random.getRandomFloat(-25f, 0);
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 1, 0, 0, SolterexCloud.instance.random.getRandomFloat(-15f, 15f), particleOffsetY, 0);
			particleOffsetY = offsetY + SolterexCloud.instance.random.getRandomFloat(-25f, 0);
			ConstantsEvent.instance.spawnParticleWithColor(_pos, PARTICLE_TYPE.HEART, new Color(255, 153, 0, 255), float.NegativeInfinity, 1, 0, 0, SolterexCloud.instance.random.getRandomFloat(-15f, 15f), particleOffsetY, 0);
			ConstantsEvent.instance.spawnParticle(_pos, PARTICLE_TYPE.FIRE_GREEN_SMALL, float.NegativeInfinity, 1, 0, 0, 0, SolterexCloud.instance.random.getRandomFloat(-30f, 0), 0);
		}
	}


	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld4BossQueenAnim, pId, SPRITE.NONE);
	}
	private void _doRoar() {
	}

	public override string textTitle() {
		return "boss_title_w4_queenboss";
	}
	public override string textDesc() {
		return "boss_desc_w4_queenboss";
	}

	public override float projectileSpawnOffsetX {
		get { return 0 * scaleX; }
	}
	public override float projectileSpawnOffsetY {
		get { return -50f; }
	}

	

	/// <summary>
	/// _attack has to be set before _setState, because the DASH branch reads it to choose the dash
	/// direction. The -1 cooldown makes the first volley fire on the first AGGRO frame after the
	/// dash ends. NONE instead waits the full rest and plays idle; its _setState(AGGRO) does
	/// nothing when she is already in AGGRO.
	/// </summary>
	private void _setBossAttack(BOSS_QUEEN_ATTACK pMode) {
		_attack = pMode;
		_attackCooldown = -1f; // initial wait
		_holdAttack = false;
		switch (pMode) {
			case BOSS_QUEEN_ATTACK.NONE:
				_attackCooldown = _ATTACK_COOLDOWN;
				_setState(BOSS4_QUEEN_STATE.AGGRO);
				animate(ANIM.EnemyWorld4BossQueenAnim_idle);
				break;
			case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
				_setState(BOSS4_QUEEN_STATE.DASH);
				_attackCount = 20;
				break;
			case BOSS_QUEEN_ATTACK.KISS:
				_setState(BOSS4_QUEEN_STATE.DASH);
				_attackCount = 5;
				break;
		}
	}

	/// <summary>
	/// Re-entering the current state returns early, so the entry actions run only on a real change.
	/// DEAD also tells the prince about her death.
	/// </summary>
	private void _setState(BOSS4_QUEEN_STATE pState) {
		if (_state == pState) {
			return;
		}
		switch (pState) {
			case BOSS4_QUEEN_STATE.WAIT:
				_onDeaggro();
				animate(ANIM.EnemyWorld4BossQueenAnim_idle);
				_velocity.to(0f, 0f, 0f);
				break;

			case BOSS4_QUEEN_STATE.AGGRO:
				_onAggro();
				break;

			case BOSS4_QUEEN_STATE.DASH:
				switch (_attack) {
					case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
						_dashAwayPlayer();
						break;
					case BOSS_QUEEN_ATTACK.KISS:
						_dashTowardsPlayer();
						break;
				}
				break;

			case BOSS4_QUEEN_STATE.DEAD:
				_onDeaggro();
				_targetable = false;
				animate(ANIM.EnemyWorld4BossQueenAnim_death);
				twinBrother.twinDeath();
				break;
		}
		_state = pState;
	}

	/// <summary>
	/// Builds a 200-unit vector pointing at the player and stores its angle and length. At -400/s²
	/// the dash speed falls from 200 to 0 in 0.5s.
	/// </summary>
	private void _dashTowardsPlayer() {
		_workPoint.to(1f, 0f, 0f);
		_workPoint.rotateTo(_calcPlayerAngle());
		_workPoint.normalize();
		_workPoint.multiply(200f);

		_dashAngle = _workPoint.angle;
		_dashSpeed = _workPoint.length;

		_deceleration = -400f;
	}

	/// <summary>
	/// Scaling by -200 flips the vector, so _dashAngle points directly away from the player while
	/// _dashSpeed is still a positive 200.
	/// </summary>
	private void _dashAwayPlayer() {
		_workPoint.to(1f, 0f, 0f);
		_workPoint.rotateTo(_calcPlayerAngle());
		_workPoint.normalize();
		_workPoint.multiply(-200f);

		_dashAngle = _workPoint.angle;
		_dashSpeed = _workPoint.length;

		_deceleration = -400f;
	}

	private void _setBossPhase(BOSS_QUEEN_PHASE pPhase) {
		_phase = pPhase;
		switch (_phase) {
			case BOSS_QUEEN_PHASE.PHASE_1:
				break;
			case BOSS_QUEEN_PHASE.PHASE_2:
				_doRoar();
				break;
			case BOSS_QUEEN_PHASE.PHASE_3:
				_doRoar();
				ConstantsEvent.instance.screenShake(0f, 1f, 10f, 50f, true);
				break;
		}
	}

	/// <summary>
	/// Each frame moves at most one phase. A hit from 70% to 20% health enters phase 2 on this
	/// frame and phase 3 on the next. Only the move into phase 3 is passed to the prince.
	/// </summary>
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (_phase) {
			case BOSS_QUEEN_PHASE.PHASE_1:
				if (_health < _baseHealth * 0.66f) {
					_setBossPhase(BOSS_QUEEN_PHASE.PHASE_2);
				}
				break;
			case BOSS_QUEEN_PHASE.PHASE_2:
				if (_health < _baseHealth * 0.33f) {
					_setBossPhase(BOSS_QUEEN_PHASE.PHASE_3);
					twinBrother.twinPhase();
				}
				break;
			case BOSS_QUEEN_PHASE.PHASE_3:
				break;
		}

		switch (_state) {
			case BOSS4_QUEEN_STATE.WAIT:
				// Aggro needs all three checks together: within 150 units, a clear tiled line of
				// sight, and being on screen.
				if (_quickIsPlayerInRange(_AGGRO_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f) && _isVisible()) {
					_doRoar();
					ConstantsEvent.instance.screenShake(90f, 2f, 10f, 50f, true);
					_setState(BOSS4_QUEEN_STATE.AGGRO);
					// _setBossAttack(NONE) runs after the state is already AGGRO, so all it adds
					// is the rest cooldown and the idle animation.
					_setBossAttack(BOSS_QUEEN_ATTACK.NONE);
					twinBrother.twinAggro();
				}
				break;

			case BOSS4_QUEEN_STATE.AGGRO:
				// She only walks toward the player while between attacks; during an attack's
				// volleys she stays in place.
				switch (_attack) {
					case BOSS_QUEEN_ATTACK.NONE:
						_dumbTrackPlayer(dt, _MOVEMENT_SPEED);
						_facePlayer = true;
						break;
					default:
						_velocity.to(0f, 0f, 0f);
						_facePlayer = false;
						break;
				}
				_runAttack(dt);
				break;
			case BOSS4_QUEEN_STATE.DASH:
				_facePlayer = true;
				// The dash decelerates linearly. When the speed reaches zero she plays the attack
				// animation and returns to AGGRO, where the volleys begin.
				_dashSpeed += _deceleration * dt;
				if (_dashSpeed > 0f) {
					_trackAngle(dt, _dashAngle, _dashSpeed);
				}
				else {
					Debug.Log("set back to aggro, dash is over)");
					_velocity.to(0f, 0f, 0f);
					switch (_attack) {
						case BOSS_QUEEN_ATTACK.KISS:
							animate(ANIM.EnemyWorld4BossQueenAnim_attack_kiss);
							break;
						case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
							animate(ANIM.EnemyWorld4BossQueenAnim_attack);
							break;
					}
					_setState(BOSS4_QUEEN_STATE.AGGRO);
				}
				break;
		}
	}

	private void _runAttack(float dt) {
		switch (_phase) {
			case BOSS_QUEEN_PHASE.PHASE_1:
				break;
			case BOSS_QUEEN_PHASE.PHASE_2:
				break;
			case BOSS_QUEEN_PHASE.PHASE_3:
				break;
		}

		// The cooldown counts down on every AGGRO frame. Once it goes below zero it is reset from
		// the current attack before that attack's step runs.
		_attackCooldown -= dt;
		if (_attackCooldown >= 0) {
			return;
		}
		
		if (_holdAttack) {
			return;
		}
		_attackCooldown = _ATTACK_COOLDOWN;

		float angle;
		float spacing;
		int i;

		switch (_attack) {
			case BOSS_QUEEN_ATTACK.NONE:
				// Picking an attack returns before the count is decremented, so the pick itself
				// uses up no volley.
				_setBossAttack(SolterexCloud.instance.random.getWeight<BOSS_QUEEN_ATTACK>(_ATTACK_WEIGHT));				
				return;
			case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
				// Six shots 60° apart, with the ring's start angle tied to the remaining count.
				// For example, at count 20 in phase 1 the start is 280, so shots go at 340, 400 …
				// 640, which is 340, 40, 100, 160, 220, 280 degrees. Each later volley turns the
				// ring back 14°, or 15° in phase 3, over 20 volleys spaced 0.3s apart.
				switch (_phase) {
					case BOSS_QUEEN_PHASE.PHASE_3:
						Debug.Log("PHASE 3 " + _attackCount);
						angle = 60f;
						spacing = (15 * _attackCount);
						for (i = 0; i < 6; i++) {
							spacing += angle;
							// In phase 3 the bullet type alternates by volley: even counts fire
							// confusion bullets and odd counts fire short green ones.
							if (_attackCount % 2 == 0) {
								_fireBulletAngle(ConstantsBullet.enemyConfusion, spacing, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
							}
							else {
								_fireBulletAngle(ConstantsBullet.enemyGreenShort, spacing, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
							}
						}
						break;
					default:
						angle = 60f;
						spacing = (14 * _attackCount);
						for (i = 0; i < 6; i++) {
							spacing += angle;
							_fireBulletAngle(ConstantsBullet.enemyGreenShort, spacing, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
						}
						break;
				}
				break;
			case BOSS_QUEEN_ATTACK.KISS:
				// Above desecration 2, the last of the five kisses becomes a three-way spread. The
				// side shots sit 30° either side of the player.
				if (ConstantsPlayer.instance.gameData.desecration > 2) {
					if (_attackCount == 1) {
						float jaja = _calcPlayerAngle();
						_fireBulletAngle(ConstantsBullet.enemyConfusion, jaja - 30f, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
						_fireBulletAngle(ConstantsBullet.enemyConfusion, jaja, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
						_fireBulletAngle(ConstantsBullet.enemyConfusion, jaja + 30f, projectileSpawnOffsetX, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
					}
					else {
						_fireBulletAtTarget(ConstantsBullet.enemyConfusionTrackQueen, _player, 0, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
					}
				}
				else {
					_fireBulletAtTarget(ConstantsBullet.enemyConfusionTrackQueen, _player, 0, projectileSpawnOffsetY, TARGET_TYPE.PLAYER);
				}
				break;
		}
		// When the count reaches zero she goes back to NONE, tracking the player and resting
		// before the next weighted pick.
		_attackCount--;
		if (_attackCount <= 0) {
			_setBossAttack(BOSS_QUEEN_ATTACK.NONE);
		}
	}

	/// <summary>
	/// DEAD is set before the base death handling, so the death animation plays and the prince is
	/// told about it first.
	/// </summary>
	protected override void _onDeath() {
		_setState(BOSS4_QUEEN_STATE.DEAD);
		base._onDeath();
	}

	/// <summary>
	/// During a bullet attack the animation event moves her into the hold pose; during kisses it
	/// plays the kiss animation again for the next shot.
	/// </summary>
	protected override void _onAnimationEvent() {
		switch (_state) {
			case BOSS4_QUEEN_STATE.AGGRO:
				switch (_attack) {
					case BOSS_QUEEN_ATTACK.BULLET_PATTERN:
						animate(ANIM.EnemyWorld4BossQueenAnim_attack_hold);
						break;
					case BOSS_QUEEN_ATTACK.KISS:
						animate(ANIM.EnemyWorld4BossQueenAnim_attack_kiss);
						break;
				}
				break;
			case BOSS4_QUEEN_STATE.DEAD:
				break;
		}
	}

	/// <summary>
	/// Damage given from outside goes straight onto health. The early return keeps an already dead
	/// queen from being counted or killed a second time. When death is allowed, a kill records the
	/// kill count, sends the player one KILL_COUNT interaction and starts the death.
	/// </summary>
	public void twinDamage(float inDamage) {
		if (_health <= 0)
		{
			return;
		}
		_health -= inDamage;
		if (_allowDeath && _health <= 0)
		{
			if (enemyType() != ENEMY_TYPE.NONE)
			{
				ConstantsPlayer.instance.gameData.incrementEnemyKillCount(_killToCount(), _specialStatus > 0, _isBoss());
			}
			_player.takeInteraction(InteractionPacket.pass(INTERACTION.KILL_COUNT, new object[] { "amt", 1 }));
			_doDeath();
		}
	}

}
