/*
 * Runs a scavenger enemy that waits invisible, untargetable and high above the ground, polling the
 * Chitnor list for a dead Chitnor in range, then tweens down onto it. On landing it becomes
 * targetable and collidable, removes the corpse with a blood splat, may fire one bullet at higher
 * desecration, and then chases the player on the ground. Death plays the die animation, and the
 * next animation event deletes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyW7CarrionFly : EnemyBase
{
	protected enum CARRION_STATE {
		HIDDEN,
		DESCEND,
		FOLLOW,
		DEAD
	}

	const float _SIN_RATE = 4f;

	const float _DESCEND_RANGE = 300f;
	const float _DESCEND_SPREAD = 32f;

	const float _MOVE_SPEED_AIR = 250f;
	const float _MOVE_SPEED_GROUND = 100f;

	List<EnemyW7Chitnor> _chitnorList;
	EnemyW7Chitnor _descendTarget;

	CARRION_STATE _state;
	float _stateTimer;

	float _angleOffset;

	/// <summary>
	/// Takes the Chitnor list from EnemyW7Chitnor once, here; HIDDEN searches it.
	/// </summary>
	public EnemyW7CarrionFly(float pX, float pY) : base(pX, pY) {
		_pickRandomFacing();
		_setState(CARRION_STATE.HIDDEN);
		_chitnorList = EnemyW7Chitnor.chitnorList;
		_workPoint = new WMPoint(0, 0, 0);
		_activeOffscreen = true;
	}

	public override void dispose() {
		_chitnorList = null;
		_descendTarget = null;
		base.dispose();
	}

	public override ENEMY_TYPE enemyType() { return ENEMY_TYPE.ENEMY_W7_CARRION_FLY; }

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w6_carrion_fly, 1, 1000, false, false);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		base._buildAsset(ASSET.EnemyWorld7CarrionFly, pId, SPRITE.NONE);
	}

	/// <summary>
	/// No collision while hidden or descending, so the fly can't be hit or blocked until it lands.
	/// </summary>
	protected override COLLISION[] _collisionArray() {
		switch (_state) {
		case CARRION_STATE.HIDDEN:
		case CARRION_STATE.DESCEND:
			return TileEntity._COLLISION_NONE;

		default:
			return base._collisionArray();
		}
	}

	/// <summary>
	/// Re-entering the current state runs its entry actions again.
	/// </summary>
	protected void _setState(CARRION_STATE pState) {
		_state = pState;

		switch (_state) {
		case CARRION_STATE.HIDDEN:
			_resetSearchTimer();
			_targetable = false;
			// Each hidden fly gets a random height between 72 and 120 units up, drawn from the
			// levelgen stream.
			offsetY = SolterexCloud.instance.random.getRandomFloat(-120f, -72f, "levelgen");
			alpha = 0f;
			_onDeaggro();
			animate(ANIM.EnemyWorld7CarrionFly_idle);
			break;

		case CARRION_STATE.DESCEND:
			if (_descendTarget.pos.x < _pos.x) {
				scaleX = 1f;
			} else {
				scaleX = -1f;
			}

			_tween.tween(this, 0.1f, new Dictionary<string, float>() {
				{ "alpha", 1f }
			}, true, EASE.LINEAR, 0f, "da", 0f);

			// Descent time scales with height: offsetY -105 gives 105/140*2 = 1.5 s, and it lands
			// within 32 units of the corpse on each axis.
			_tween.tween(this, Mathf.Abs(offsetY)/140f * 2f, new Dictionary<string, float>() {
				{ "offsetY", 0f }, 
				{ "x", _descendTarget.x + SolterexCloud.instance.random.getRandomFloat(-_DESCEND_SPREAD, _DESCEND_SPREAD) }, 
				{ "y", _descendTarget.y + SolterexCloud.instance.random.getRandomFloat(-_DESCEND_SPREAD, _DESCEND_SPREAD) }
			}, true, EASE.LINEAR, 0f, "dh", 0f)
			.onComplete(_onDescendComplete);
			break;

		case CARRION_STATE.FOLLOW:
			// Small random heading offset and a 0.1 to 0.5 s pause before chasing starts.
			_angleOffset = SolterexCloud.instance.random.getRandomFloat(-10f, 10f);
			_targetable = true;
			_stateTimer = SolterexCloud.instance.random.getRandomFloat(0.1f, 0.5f);
			_velocity.to(0f, 0f, 0f);
			break;

		case CARRION_STATE.DEAD:
			_targetable = false;
			_onDeaggro();
			animate(ANIM.EnemyWorld7CarrionFly_die);
			break;
		}
	}

	void _resetSearchTimer() {
		_stateTimer = SolterexCloud.instance.random.getRandomFloat(0.5f, 2f);
	}

	/// <summary>
	/// Fires one bullet at desecration 2 (slow pulse) or 3 and up (large), then consumes the corpse
	/// unless it is already marked for deletion, so a second fly landing on it spawns no extra
	/// splat.
	/// </summary>
	void _onDescendComplete() {
		_setState(CARRION_STATE.FOLLOW);

		if (ConstantsPlayer.instance.gameData.desecration > 1) {
			_fireBulletAtTarget(ConstantsPlayer.instance.gameData.desecration >= 3 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenPulseSlow,
			                                                         _player, 0f, -12f, TARGET_TYPE.PLAYER);
		}

		if (!_descendTarget.doDelete) {
			ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, 5, _descendTarget.x, _descendTarget.y, 0, 6);
			_descendTarget.doDelete = true;
		}
	}

	protected override int _collisionWidth() { return 10; }

	protected virtual int _getAttackDamage() {
		return 1;
	}

	protected override float _getInitialHealth() { return 1.5f; }

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (_state) {
		case CARRION_STATE.HIDDEN:
			_stateTimer -= dt;

			// Every 0.5 to 2 s, scans the list and descends on the first dead Chitnor within 300
			// units; live ones are skipped.
			if (_stateTimer < 0f) {
				_resetSearchTimer();
				for (int i =0; i < _chitnorList.Count; ++i) {
					_descendTarget = _chitnorList[i];

					if (!_descendTarget.isDead()) {
						continue;
					}

					if (_quickIsPointInRange(_descendTarget.pos, _DESCEND_RANGE)) {
						_setState(CARRION_STATE.DESCEND);
						break;
					}
				}
			}
			break;

		case CARRION_STATE.DESCEND:
			break;

		case CARRION_STATE.FOLLOW:
			_stateTimer -= dt;

			// Once the landing pause ends, tracks the player every frame at ground speed.
			if (_stateTimer < 0f) {
				_dumbTrackPlayer(dt, _MOVE_SPEED_GROUND, _angleOffset);
			}
			break;
		}
	}

	protected virtual void _onBeginAttack() {
		_dealDamageToPlayer(_getAttackDamage());
	}

	/// <summary>
	/// Fleeing is blocked until the fly has landed.
	/// </summary>
	protected override bool _allowFlee() {
		if (_state == CARRION_STATE.HIDDEN || _state == CARRION_STATE.DESCEND) {
			return false;
		}

		return base._allowFlee();
	}

	protected override void _onFlee() {
		_setState(CARRION_STATE.FOLLOW);
		base._onFlee();
	}

	protected override void _onDeath() {
		_setState(CARRION_STATE.DEAD);
		base._onDeath();
	}

	protected override bool _allowRes() { return false; }

	/// <summary>
	/// In DEAD the animation event marks the fly for deletion; other states defer to the base.
	/// </summary>
	protected override void _onAnimationEvent() {
		switch(_state) {
		case CARRION_STATE.DEAD:
			doDelete = true;
			break;
		default:
			base._onAnimationEvent();
			break;
		}
	}
}
