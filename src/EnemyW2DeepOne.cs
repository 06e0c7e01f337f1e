/*
 * Runs a ranged enemy that idles until it sees the player within 250 units, then follows. Once its
 * attack cooldown has run out and the player is within 110 units and in line of sight, it stops
 * for a 0.3 s wind-up and fires bubbles. After each attack it goes back to IDLE with a fresh
 * cooldown, and IDLE aggroes again on the next frame if it still sees the player.
 */
using UnityEngine;

public class EnemyW2DeepOne : EnemyBase {
	protected const float _VISION_RANGE = 250f;

	protected DEEP_ONE_STATE _state;
	protected float _attackReset;
	protected float _attackTimer;
	protected float _ATTACK_RANGE;
	protected float _MOVEMENT_SPEED;
	protected float _ATTACK_RESET_BASE;

	public EnemyW2DeepOne(float pX, float pY) : base(pX,pY) {
		_pickRandomFacing();
		// -1 means the cooldown has already expired, so the first attack is available as soon as
		// the player is in range.
		_attackReset = -1f;
		_ATTACK_RANGE = 110f;
		_MOVEMENT_SPEED = 37f;
		_ATTACK_RESET_BASE = 1.4f;
		// IDLE is the enum default of _state, so this call returns at the guard; that is why the
		// idle animation is started explicitly below.
		_setState(DEEP_ONE_STATE.IDLE);
		animate("idle");
	}

	public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_W2_DEEP_ONE; }
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld2DeepOne, pId, SPRITE.NONE);
	}
	public override BestiaryData bestiaryData() { return new BestiaryData(this.enemyType(), ANIM.Bestiary_w2_deepone, 1, 100, true); }

	protected void _setState(DEEP_ONE_STATE pState) {
		if(_state == pState) { return; }
		switch(pState) {
		case DEEP_ONE_STATE.IDLE:
			_onDeaggro();
			_targetable = true;
			animate("idle");
			_velocity.to(0f,0f,0f);
		break;
		case DEEP_ONE_STATE.FOLLOW:
			_onAggro();
			_activeOffscreen = true;
			animate("idle");
		break;
		case DEEP_ONE_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate("dead");
		break;
		case DEEP_ONE_STATE.ATTACK:
			// The wind-up before firing lasts 0.3 s.
			_attackTimer = 0.3f;
			animate("attack");
			_velocity.to(0f,0f,0f);
		break;
		}
		_state = pState;
	}

	protected override int _collisionWidth() { return 10; }
	protected override float _getInitialHealth() { return 15f; }
	protected override float _desecrationHealthMultiplier { get { return 3f; } }
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);
		switch(_state) {
		case DEEP_ONE_STATE.IDLE:
			if(_quickIsPlayerInRange(_VISION_RANGE) && _checkTiledLineOfSight(_pos.x,_pos.y,_player.pos)) {
				_setState(DEEP_ONE_STATE.FOLLOW);
			}
		break;
		case DEEP_ONE_STATE.FOLLOW:
			float dist = _quickGetPlayerRange();
			if(dist <= _VISION_RANGE) {
				// The cooldown only counts down while the player stays within vision range.
				_attackReset -= dt;			
				if(_attackReset < 0f && dist <= _ATTACK_RANGE && _checkTiledLineOfSight(_pos.x,_pos.y,_player.pos)) {
					_setState(DEEP_ONE_STATE.ATTACK);
				} else if(_attackReset >= 0f) {					
					_dumbTrackPlayer(dt,_MOVEMENT_SPEED, 180f);
				} else {					
					_dumbTrackPlayer(dt,_MOVEMENT_SPEED);
				}
			} else {
				_setState(DEEP_ONE_STATE.IDLE);
			}
		break;
		case DEEP_ONE_STATE.ATTACK:
			if(_attackTimer > 0f) {
				_attackTimer -= dt;
				if(_attackTimer <= 0f) {
					_facePlayer = true;
					_doAttack();
				}
			} else {
				// _attackReset is already below zero on entering ATTACK, so this resets it on the
				// first frame after firing: at desecration 2 the new cooldown is 1.4 - 0.4 = 1.0
				// s.
				_attackReset -= dt;
				if(_attackReset < 0f) {
					_attackReset = _ATTACK_RESET_BASE - ((float)ConstantsPlayer.instance.gameData.desecration * 0.2f);
					_setState(DEEP_ONE_STATE.IDLE);
				}
			}
		break;
		default:
		break;
		}
	}

	protected virtual void _doAttack() {
		SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_EnemyAttackFishmanBubble, 0.3f, false, false);
		// At desecration 2 the spread has 2 + 1 = 3 bullets; without desecration one bubble is
		// aimed at the player, with its horizontal offset mirrored by scaleX.
		if(ConstantsPlayer.instance.gameData.desecration > 0) {
			_doFireLazySpread(2 + Mathf.CeilToInt((float)(ConstantsPlayer.instance.gameData.desecration / 2)),ConstantsBullet.bubbleHugeNoSpawn);
		} else {
			_fireBulletAtTarget(ConstantsBullet.bubbleHugeNoSpawn, _player, -7f * scaleX, -16f);
		}
	}

	/// <summary>
	/// These hooks set the state before base handling runs.
	/// </summary>
	protected override void _onFlee() {
		_setState(DEEP_ONE_STATE.IDLE);
		base._onFlee();
	}

	protected override void _onDeath() {
		_setState(DEEP_ONE_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes() {
		_setState(DEEP_ONE_STATE.IDLE);
		base._onRes();
	}

	protected enum DEEP_ONE_STATE {
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD
	}

}
