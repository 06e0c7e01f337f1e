/// <summary>
/// A ranged enemy that wakes when it can see the player within 250 units. It then closes to 75
/// units and fires volleys of three aimed green pulses whenever its cooldown has run out and the
/// player is within 135. _setState performs each state's entry work and ignores a repeat of the
/// current state. _updateEnemy decides transitions each frame, and _doAttack times the shots inside
/// a volley. _attackReset is shared: it is the pre-shot wait and the shot spacing in ATTACK, and
/// the cooldown between volleys in FOLLOW.
/// </summary>
public class EnemyW7ChitnorMage : EnemyBase {

	//!
	//! same as Mage, but fires from distance
	//! 
	//! 

	private const float _VISION_RANGE = 250;
	private const float _ATTACK_RANGE = 135;
	private const float _MOVE_SPEED = 37;
	private const float _ATTACK_WAIT = 0.2f;	// delay before the first shot
	private const float _CLOSE_RANGE = 75;
	private const int _NUM_BULLETS = 3;

	protected CHITNOR_MAGE_STATE _state;
	protected float _attackReset;

	/// <summary>
	/// Shots left in the current volley; ATTACK sets it to 3.
	/// </summary>
	private int _attackCount;
	/// <summary>
	/// Cooldown between volleys: 1 s minus 0.25 s per desecration level, e.g. 0.5 s at desecration
	/// 2.
	/// </summary>
	private float _ATTACK_RESET;

	public EnemyW7ChitnorMage(
		float pX,
		float pY) : base(pX, pY) {

		_pickRandomFacing();
		_attackReset = -1;
		_ATTACK_RESET = 1 - (ConstantsPlayer.instance.gameData.desecration * 0.25f);

		// _state already holds IDLE as the enum default, so this call returns early without its
		// setup; the next line starts the idle animation instead.
		this._setState(CHITNOR_MAGE_STATE.IDLE);

		this.animate(ANIM.EnemyWorld7ChitnorMage_idle);
	}

	protected override void _buildAsset(
		ASSET pAsset,
		string pId,
		SPRITE pSprite) {

		// force asset
		base._buildAsset(ASSET.EnemyWorld7ChitnorMage, pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w5_chitnor_mage, 1, 100, true, false);
	}

	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W7_CHITNOR_MAGE;
	}

	//!
	//! _____ state
	//! 

	protected enum CHITNOR_MAGE_STATE {
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD
	}

	private void _setState(CHITNOR_MAGE_STATE pState) {
		// Re-entering the current state is ignored, so entry effects such as the death spawn
		// cannot run twice in a row.
		if (_state == pState) {
			return;
		}

		switch (pState) {
			case CHITNOR_MAGE_STATE.IDLE:
				this._onDeaggro();

				this._targetable = true;

				this.animate(ANIM.EnemyWorld7ChitnorMage_idle);

				this._velocity.to(0, 0, 0);
				break;
			case CHITNOR_MAGE_STATE.FOLLOW:
				this._onAggro();

				this._activeOffscreen = true;

				this.animate(ANIM.EnemyWorld7ChitnorMage_idle);
				break;
			case CHITNOR_MAGE_STATE.DEAD:
				this._onDeaggro();

				this._targetable = false;

				// spawn small slime puddle
				ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_SLIME_POOL_SHORT, this.pos.x, this.pos.y);

				// With desecration it also fires a ring of 2 + 2 × desecration slime mortars. They
				// are spaced by 360 / num in integer division and start one step past 0;
				// desecration 1 gives 4 shots at 90, 180, 270 and 360 degrees. A large bubble then
				// goes straight at the player.
				if (ConstantsPlayer.instance.gameData.desecration > 0) {
					var offset = 360f;
					var angle = 0f;
					var num = 2 + (ConstantsPlayer.instance.gameData.desecration * 2);

					offset = 360 / num;

					for (var i = 0; i < num; i++) {
						angle += offset;
						this._fireBulletAngle(ConstantsBullet.playerMortarSlimePool, angle, projectileSpawnOffsetX, projectileSpawnOffsetY);
					}

					this._fireBulletAngle(ConstantsBullet.bubbleHugeSpawnTrailSlimePoolNoGaps, this._calcPlayerAngle(), projectileSpawnOffsetX, projectileSpawnOffsetY);
				}

				this.animate(SolterexCloud.instance.random.random() < 0.5f ? ANIM.EnemyWorld7ChitnorMage_dead_1 : ANIM.EnemyWorld7ChitnorMage_dead_2);
				break;
			case CHITNOR_MAGE_STATE.ATTACK:
				this._attackCount = _NUM_BULLETS;

				this.animate(ANIM.EnemyWorld7ChitnorMage_attack);

				this._attackReset = _ATTACK_WAIT;
				this._velocity.to(0, 0, 0);
				break;
		}

		// Stored only after the entry work, so during the switch _state still holds the previous
		// state.
		_state = pState;
	}

	//!
	//! _____ update
	//! 

	protected override int _collisionWidth() {
		return 10;
	}

	protected override float _getInitialHealth() {
		// 5 health, or 7 at desecration 3 and above.
		return 5 + (ConstantsPlayer.instance.gameData.desecration >= 3 ? 2 : 0);
	}
	protected override float _desecrationHealthMultiplier {
		get {
			return 2;
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (this._state) {
			case CHITNOR_MAGE_STATE.IDLE:
				// make sure player is in attack range first
				if (this._quickIsPlayerInRange(_VISION_RANGE) && this._checkTiledLineOfSight(_pos.x, _pos.y, this._player.pos)) {
					this._setState(CHITNOR_MAGE_STATE.FOLLOW);
				}
				break;
			case CHITNOR_MAGE_STATE.FOLLOW:
				var range = this._quickGetPlayerRange();

				_attackReset -= dt;
				// Attacking needs both an expired cooldown and the player within 135. Otherwise it
				// closes in while farther than 75 and stands still once nearer, so it fires from
				// mid range.
				if (_attackReset < 0f && range <= _ATTACK_RANGE) {
					this._setState(CHITNOR_MAGE_STATE.ATTACK);
				} else if (range > _CLOSE_RANGE) {
					this._smartTrackPlayer(dt, _MOVE_SPEED);
				} else {
					this._velocity.to(0, 0, 0);
				}
				break;
			case CHITNOR_MAGE_STATE.ATTACK:
				this._facePlayer = true;

				this._attackReset -= dt;
				if (this._attackReset < 0) {
					this._doAttack();
				}
				break;
		}
	}

	private void _doAttack() {
		// A volley fires at 0.2, 0.3 and 0.4 s after ATTACK begins, with each call spending one
		// shot. The last call sets the long cooldown and returns to FOLLOW, then still fires its
		// bullet.
		this._attackCount -= 1;
		if (this._attackCount <= 0) {
			this._attackReset = _ATTACK_RESET;
			this._setState(CHITNOR_MAGE_STATE.FOLLOW);
		} else {
			this._attackReset = 0.1f;
		}

		// Desecration above 1 swaps in the non-slow pulse. The bullet aims at the player with a
		// -32 vertical offset.
		this._fireBulletAtTarget(ConstantsPlayer.instance.gameData.desecration > 1 ? ConstantsBullet.enemyGreenPulse : ConstantsBullet.enemyGreenPulseSlow, this._player, 0, -32);
	}

	//!
	//! _____ OVERRIDE
	//! 

	protected override void _onFlee() {
		// Fleeing or resurrecting drops back to IDLE, so it must see the player again before
		// re-engaging.
		this._setState(CHITNOR_MAGE_STATE.IDLE);

		base._onFlee();
	}

	protected override void _onDeath() {
		this._setState(CHITNOR_MAGE_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes() {
		this._setState(CHITNOR_MAGE_STATE.IDLE);
		base._onRes();
	}
}
