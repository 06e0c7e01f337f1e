/// <summary>
/// Spawns untargetable and drifts along a random angle. It then rushes the player for 3 s, then
/// stops, shakes and fades for 1 to 2 s, and dies in a burst of shots. Reaching the player in the
/// rush hurts it and kills the kamikaze without the shots.
/// </summary>
public class EnemyW7ChitnorBabyKamikaze : EnemyBase {

	//!
	//! World7
	//! 

	private const float _VISION_RANGE = 200;
	private const float _MOVEMENT_SPEED = 25;

	private const float _INIT_TRACK_TIMER = 2f;
	private const float _DETONATE_TIMER = 1f;
	private const float _LIFETIME = 3f;

	protected CHITNOR_STATE _state;

	/// <summary>
	/// Reused countdown: a random 0–2 s of drifting in INIT, then 3 s of rushing, then 1–2 s of
	/// shaking in EXPLODE.
	/// </summary>
	private float _lifespan;
	/// <summary>
	/// Starts true so that a timed-out death fires the burst; touching the player clears it first.
	/// </summary>
	private bool _diedFromLifetime;
	/// <summary>
	/// Drift heading picked on entering INIT. It is later overwritten as the start angle of the
	/// death ring.
	/// </summary>
	private float _initAngle;
	/// <summary>
	/// Speed used for both the drift and the rush: 25 plus up to 15, so 25 to 40.
	/// </summary>
	private float _initMoveSpeed;
	private float _detonateX;
	private float _detonateY;

	public EnemyW7ChitnorBabyKamikaze(
		float pX,
		float pY) : base(pX, pY) {

		_pickRandomFacing();
		_lifespan = SolterexCloud.instance.random.getRandomFloat(0, 2);
		_diedFromLifetime = true; // to fire a bullet on lifetime complete
		_initMoveSpeed = _MOVEMENT_SPEED + SolterexCloud.instance.random.getRandomFloat(0, 15);

		this._targetable = false;
		this._setState(CHITNOR_STATE.INIT);
	}

	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W7_CHITNOR_BABY_KAMIKAZE;
	}

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w7_mini_chitnor, 1, 1000, false, false);
	}

	protected override void _buildAsset(
		ASSET pAsset,
		string pId,
		SPRITE pSprite) {

		// force asset
		base._buildAsset(ASSET.EnemyWorld7ChitnorSmall, pId, SPRITE.NONE);
	}

	//!
	//! _____ state
	//! 

	protected enum CHITNOR_STATE {
		INIT,
		RUSHING,
		
		HIT,
		DEAD,

		EXPLODE
	}

	protected void _setState(CHITNOR_STATE pState) {
		_state = pState;

		switch (_state) {
			case CHITNOR_STATE.INIT:
				this._activeOffscreen = true;
				_initAngle = SolterexCloud.instance.random.getRandomFloat(0, 360);

				this.animate(ANIM.EnemyWorld7ChitnorSmall_idle);
				break;
			case CHITNOR_STATE.RUSHING:
				this.animate(ANIM.EnemyWorld7ChitnorSmall_idle);
				// Entering RUSHING always restores the full 3 s, so a resurrect or any completed
				// hit restarts the rush.
				this._lifespan = _LIFETIME;

				break;
			case CHITNOR_STATE.DEAD:
				this._targetable = false;
				this.animate(ANIM.EnemyWorld7ChitnorSmall_dead);
				break;


			case CHITNOR_STATE.EXPLODE:
				// Detonation lasts 1 to 2 s. The position is frozen here so the shake centres on
				// where it stopped.
				this._lifespan = _DETONATE_TIMER + SolterexCloud.instance.random.getRandomFloat(0, 1);
				this.animate(ANIM.EnemyWorld7ChitnorSmall_detonate);
				this._velocity.to(0, 0, 0);
				this._detonateX = this.x;
				this._detonateY = this.y;
				break;
		}
	}

	//!
	//! ____ update
	//! 
	protected override int _collisionWidth() {
		return 10;
	}

	//same as gum
	protected virtual float _getAttackReset() {
		return 0.5f;
	}
	protected virtual float _getAttackRange() {
		return 28;
	}
	protected virtual int _getAttackDamage() {
		return 1;
	}

	protected override float _getInitialHealth() {
		return 1;
	}

	protected override bool _allowDrop() {
		return false;
	}

	protected override bool _allowLeaveCorpse() {
		return false;
	}

	protected override COLLISION[] _collisionArray() {
		return TileEntity._COLLISION_DROP;
	}

	/// <summary>
	/// Reports whether the death came from the timer rather than from touching the player.
	/// </summary>
	protected override bool _fireDeathBullet {
		get {
			return _diedFromLifetime;
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		this._updateState(dt);
	}

	protected virtual void _updateState(float dt) {
		switch (_state) {
			case CHITNOR_STATE.INIT:
				// Drifts along the fixed random heading until the random 0–2 s countdown ends.
				this._trackAngle(dt, this._initAngle, this._initMoveSpeed);

				this._lifespan -= dt;
				if (this._lifespan <= 0) {
					this._setState(CHITNOR_STATE.RUSHING);
				}
				
				break;
			case CHITNOR_STATE.RUSHING:
				this._dumbTrackPlayer(dt, this._initMoveSpeed);

				// Within 28 units it hits the player and dies on the spot. The break skips the
				// timer because the enemy is already dead.
				if (this._quickIsPlayerInRange(this._getAttackRange())) {
					this._onBeginAttack();
					break;
				}
				
				this._lifespan -= dt;
				if (this._lifespan <= 0) {
					this._setState(CHITNOR_STATE.EXPLODE);
				}
				break;
			// Green and blue scale by remaining time over _DETONATE_TIMER while red stays, so the
			// body reddens as time runs out; with 0.5 s left they sit at half the base tint.
			case CHITNOR_STATE.EXPLODE:

				// fade out
				this.setColor(_tintBase.r,  _tintBase.g * _lifespan / _DETONATE_TIMER,  _tintBase.b * _lifespan / _DETONATE_TIMER, 1);

				// constant shaking at epicenter
				this.pos.to(
					this._detonateX + SolterexCloud.instance.random.getRandomFloat(-0.75f, 0.75f),
					this._detonateY + SolterexCloud.instance.random.getRandomFloat(-0.25f, 0.25f)
				);

				this._lifespan -= dt;
				if (this._lifespan <= 0) {
					// Dying here keeps _diedFromLifetime true, so the death burst fires.
					this._doDeath();
				}
				break;
		}
	}

	protected virtual void _onBeginAttack() {
		this._dealDamageToPlayer(this._getAttackDamage());
		// Cleared before _doDeath so a contact kill gives no burst of shots.
		this._diedFromLifetime = false;
		this._doDeath();
	}

	//!
	//! ____ OVERRIDE
	//! 
	protected override void _onFlee() {
		base._onFlee();
	}

	protected override void _onDeath() {
		this._setState(CHITNOR_STATE.DEAD);
		// Records the kill, with the special-status and boss flags, before the base death
		// handling.
		ConstantsPlayer.instance.gameData.incrementEnemyKillCount(this._killToCount(), this._specialStatus > 0, this._isBoss());

		base._onDeath();
	}

	protected override void _doFireDeathBullet(BulletProp pProp = null) {
		// Random start angle 0–180. The integer division 360 / bulletCount gives 2→180, 3→120, 4→90 and
		// 7→51 degrees, so large counts leave a gap.
		this._initAngle = SolterexCloud.instance.random.getRandomFloat(0, 180);

		// Ring size grows with desecration: 2 shots at 0, 5 at 3.
		int bulletCount = 2 + ConstantsPlayer.instance.gameData.desecration;
		float offset = 360 / bulletCount;

		for (var i = 0; i < bulletCount; i += 1) {
			this._fireBulletAngle(ConstantsBullet.enemyGreenShort, this._initAngle + offset * i);	// use EnemyParasite prop
		}

		// Leaves a small green fire hazard where it burst.
		ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_FIRE_SMALL_GREEN_MINOR, this.pos.x, this.pos.y);
	}

	protected override void _onRes() {
		this._setState(CHITNOR_STATE.RUSHING);
		base._onRes();
	}

	protected override void _onHit() {
		// HIT has no case in _updateState, so this class's state logic neither tracks nor counts
		// down until the hit completes.
		this._setState(CHITNOR_STATE.HIT);
		base._onHit();
	}

	protected override void _onHitComplete() {
		// Unless it died in the meantime, it returns to RUSHING. A hit during drift or detonation
		// therefore sends it back to chasing with a fresh 3 s.
		switch (this._state) {
			case CHITNOR_STATE.DEAD:
				return;
		}

		this._setState(CHITNOR_STATE.RUSHING);
	}
}
