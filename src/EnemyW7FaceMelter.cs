/// <summary>
/// A ranged enemy that hoses a fixed direction. Once it sees the player within 200 units it
/// approaches to 150, locks an angle toward the player, and fires a bullet along it every
/// _ATTACK_RESET seconds, re-aiming only after a set number of shots. _updateEnemy chooses between
/// chasing and attacking each frame and drops back to FOLLOW if the player leaves 200 units;
/// _runAttack handles the timing and re-aim. Desecration shortens both the shot interval and the
/// shots between re-aims, and from level 1 it adds a death ring. Each hit it takes pushes a
/// face-melter screen overlay.
/// </summary>
public class EnemyW7FaceMelter : EnemyBase {

	//!
	//! World 7
	//! Mage-like style, but used to be Executioner of WX (even used same sprite)
	//! 

	private const float _MOVE_SPEED = 50;

	private const float _VISION_RANGE = 200;
	private const float _ATTACK_RANGE = 150;

	private FACEM_STATE _state;

	/// <summary>
	/// Locked firing direction, set from the player's angle on entering ATTACK and after each batch
	/// of shots.
	/// </summary>
	private float _angle;
	private float _attackTimer;
	/// <summary>
	/// Shots left before the next re-aim.
	/// </summary>
	private int _countAdjust;

	private float _ATTACK_RESET;
	private int _BULLETS_UNTIL_ADJUST;

	private const float _HIT_INCREASE = 0.25f;

	public EnemyW7FaceMelter(
		float pX,
		float pY) : base(pX, pY) {

		_pickRandomFacing();
		_angle = -1;
		_countAdjust = 0;
		// 9 shots per aim at desecration 0, 7 at desecration 2.
		_BULLETS_UNTIL_ADJUST = 9 - ConstantsPlayer.instance.gameData.desecration;

		// The shot interval shrinks by 0.1 s for each desecration level.
		_ATTACK_RESET = 0.55f - (ConstantsPlayer.instance.gameData.desecration * 0.1f);

		this._setState(FACEM_STATE.IDLE);

		this.animate(ANIM.EnemyWorld7FaceMelter_idle);
	}

	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W7_FACEMELTER;
	}

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w1_facemelter, 1, 100, true, false);
	}

	protected override void _buildAsset(
		ASSET pAsset,
		string pId,
		SPRITE pSprite) {

		// force asset
		base._buildAsset(ASSET.EnemyWorld7FaceMelter, pId, SPRITE.NONE);
	}

	//!
	//! _____ state
	//! 

	protected enum FACEM_STATE {
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD
	}

	protected void _setState(FACEM_STATE pState) {
		this._state = pState;

		switch (_state) {
			case FACEM_STATE.IDLE:
				this._onDeaggro();

				this.animate(ANIM.EnemyWorld7FaceMelter_idle);

				this._velocity.to(0, 0, 0);
				break;
			case FACEM_STATE.FOLLOW:
				this._targetable = true;

				this.animate(ANIM.EnemyWorld7FaceMelter_idle);
				break;
			case FACEM_STATE.DEAD:
				this._targetable = false;
				this.animate(ANIM.EnemyWorld7FaceMelter_dead);
				break;
			case FACEM_STATE.ATTACK:
				this._angle = this._calcPlayerAngle();
				this._countAdjust = this._BULLETS_UNTIL_ADJUST;
				// A negative timer makes the first shot fire on the first ATTACK frame.
				this._attackTimer = -1;

				this._velocity.to(0, 0, 0);
				break;
		}
	}

	protected override int _collisionWidth() {
		return 10;
	}
	protected virtual int _getAttackDamage() {
		return 1;
	}

	protected override float _getInitialHealth() {
		return 15;
	}
	protected override float _desecrationHealthMultiplier {
		get {
			return 3;
		}
	}

	protected override bool _fireDeathBullet {
		get {
			return ConstantsPlayer.instance.gameData.desecration >= 1;
		}
	}

	protected override void _doFireDeathBullet(BulletProp pProp = null) {
		var offset = 360f;
		var angle = 0f;
		// Ring of 1 + 2 × desecration bullets, spaced by 360 / num in integer division and
		// starting one step past 0. Desecration 1 gives 3 at 120, 240 and 360; desecration 3 gives
		// 7 spaced 51 degrees apart.
		var num = 1 + (ConstantsPlayer.instance.gameData.desecration * 2);

		offset = 360 / num;

		for (var i = 0; i < num; i++) {
			angle += offset;
			this._fireBulletAngle(ConstantsBullet.enemyGreenSlowLong, angle, projectileSpawnOffsetX, projectileSpawnOffsetY);
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (this._state) {
			case FACEM_STATE.IDLE:
				// make sure player is in attack range first
				if (this._quickIsPlayerInRange(_VISION_RANGE) && this._checkTiledLineOfSight(_pos.x, _pos.y, this._player.pos)) {
					this._setState(FACEM_STATE.FOLLOW);
				}
				break;
			case FACEM_STATE.FOLLOW:
				if (this._quickIsPlayerInRange(_ATTACK_RANGE)) {
					this._setState(FACEM_STATE.ATTACK);
				} else {
					this._smartTrackPlayer(dt, _MOVE_SPEED);
					this._facePlayer = true;
				}
				break;
			case FACEM_STATE.ATTACK:
				if (this._quickIsPlayerInRange(_VISION_RANGE)) {
					this._runAttack(dt);
				} else {
					this._setState(FACEM_STATE.FOLLOW);
				}
				break;
		}
	}

	private void _runAttack(float dt) {
		this._attackTimer -= dt;
		if (this._attackTimer > 0) {
			return;
		}

		// The x offset is multiplied by scaleX, so it flips sign with scaleX.
		this._fireBulletAngle(ConstantsBullet.enemyGreenOblong, _angle, -5 * this.scaleX, -10);

		this._countAdjust -= 1;
		if (this._countAdjust <= 0) {
			this._countAdjust = this._BULLETS_UNTIL_ADJUST;
			// At desecration 0, nine shots 0.55 s apart share one angle, so the stream re-aims
			// about every 4.95 s.
			this._angle = this._calcPlayerAngle();
		}

		this._attackTimer = _ATTACK_RESET;
	}

	private void _screenEffect() {
		OverlayManager.instance.addFaceMelterPercent(_HIT_INCREASE);
	}

	//!
	//! _____ OVERRIDE
	//! 

	protected override void _onFlee() {
		// Fleeing goes back to the chase, not to IDLE.
		this._setState(FACEM_STATE.FOLLOW);
		base._onFlee();
	}

	protected override void _onDeath() {
		this._setState(FACEM_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onHit() {
		// Every hit taken raises the overlay by _HIT_INCREASE before the base hit handling.
		this._screenEffect();
		base._onHit();
	}
}
