/*
 * Controls a stationary caster that fires rings of bullets. It idles until the player is within
 * 175 units, then tracks them until it is within 125 units with line of sight. In the attack state
 * it stands still and fires an evenly spaced ring every 0.45s. Desecration adds bullets to the
 * ring, adds health and switches the bullet type.
 */
using UnityEngine;

public class EnemyW4Channeler : EnemyBase {
	//constants
	protected const float _AGGRO_RANGE = 175f;
	protected const float _ATTACK_RANGE = 125f;
	protected const float _MOVE_SPEED = 25f;
	protected const float _ATTACK_RESET = 0.45f;
	protected const float _PHASE_TIMER = 5f;


	//states
	protected enum _ENEMY_STATE {
		IDLE, FOLLOW, ATTACK, DEAD
	}
	protected _ENEMY_STATE _state;
	private float _phaseTimer;
	protected float _attackTimer;
	private float _NUM_BULLETS;


	
	//behavior

	public EnemyW4Channeler(float pX, float pY) : base(pX, pY) {
		_pickRandomFacing();

		// Float, so the spread below uses float division: at desecration 2 there are 7 bullets
		// about 51.4° apart.
		_NUM_BULLETS = 5 + ConstantsPlayer.instance.gameData.desecration;
		_setState(_ENEMY_STATE.IDLE);
	}
	
	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W4_CHANNELER;
	}
	
	protected override int _lootTier {
		get {
			return 1;
		}
	}
	
	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w4_demon_channeler, 1, 100, true, false, 2.0f);
	}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld4DemonChannelerBlue, string.Empty, SPRITE.NONE);
	}
	
	protected override float _getInitialHealth() {
		// 12 health, or 17 from desecration 3 up.
		return 12 + ((ConstantsPlayer.instance.gameData.desecration >= 3) ? 5 : 0);
	}
	protected override float _desecrationHealthMultiplier { get 
		{ 
			return 3;
		} 
	}
	
	/// <summary>
	/// This has no same-state guard, so calling it again restarts the animation and, for ATTACK,
	/// resets both timers.
	/// </summary>
	protected virtual void _setState(_ENEMY_STATE pState) {
		_state = pState;
		switch (_state) {
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				animate(ANIM.EnemyWorld4DemonChannelerBlue_idle);
				break;

			case _ENEMY_STATE.FOLLOW:
				animate(ANIM.EnemyWorld4DemonChannelerBlue_idle);
				_onAggro();
				break;

			case _ENEMY_STATE.ATTACK:
				animate(ANIM.EnemyWorld4DemonChannelerBlue_attack);
				// The first ring comes 0.45s after entering the attack state.
				_attackTimer = _ATTACK_RESET;
				_phaseTimer = _PHASE_TIMER;
				_velocity.to(0, 0, 0);
				break;

			case _ENEMY_STATE.DEAD:
				animate(ANIM.EnemyWorld4DemonChannelerBlue_dead1);
				_targetable = false;
				break;
		}
	}
	
	
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);
		float num;
		switch (_state) {
			case _ENEMY_STATE.IDLE:
				if (_quickIsPlayerInRange(_AGGRO_RANGE)) {
					_setState(_ENEMY_STATE.FOLLOW);
				}
				break;

			case _ENEMY_STATE.FOLLOW:
				if (_quickIsPlayerInRange(_ATTACK_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0f, 0f)) {
					_setState(_ENEMY_STATE.ATTACK);
				}
				else {
					_smartTrackPlayer(dt, _MOVE_SPEED);
				}
				break;

			case _ENEMY_STATE.ATTACK:
				_phaseTimer -= dt;
				//failsafe incase it gets stuck, do not change state until it does atleast 1 attack.
				if (_phaseTimer < 0) {
					// The phase timer is not reset once it expires, so from then on range and line
					// of sight are checked every frame.
					if (!_quickIsPlayerInRange(_ATTACK_RANGE) || !_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos)) {
						_setState(_ENEMY_STATE.FOLLOW);
						break;
					}
				}

				_attackTimer -= dt;
				_facePlayer = true;
				if (_attackTimer < 0) {
					num = 0f;
					// At desecration 1 there are 6 bullets, so the spread is 60° and the shots go
					// at 0, 60 … 300. From desecration 2 they are fireballs.
					float disperse = 360/_NUM_BULLETS;
					for (int i = 0; i < _NUM_BULLETS; i++) {
						_fireBulletAngle((ConstantsPlayer.instance.gameData.desecration >= 2)? ConstantsBullet.enemyFireBall : ConstantsBullet.enemyGreenShort, 
						num+(disperse*i), 
						6*scaleX, 
						-48, 
						TARGET_TYPE.PLAYER);
					}
					_attackTimer = _ATTACK_RESET;
				}

				break;
				
			case _ENEMY_STATE.DEAD:
				break;
		}
	}

	protected override void _onDeath() {
		_setState(_ENEMY_STATE.DEAD);
		base._onDeath();
	}
	protected override void _onRes() {
		_setState(_ENEMY_STATE.IDLE);
		base._onRes();
	}
}
