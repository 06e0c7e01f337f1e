/*
 * Drives a burrowing melee enemy through a state machine. It waits hidden and untargetable until
 * the player comes within the unearth range, then rises over 0.1 s, pauses 0.5 s, and chases and
 * strikes on contact. _setState applies each state's one-time setup, and _updateEnemy runs the
 * per-frame checks that pick the next state. The base-class flee and death hooks route back into
 * _setState. Instances sit in the shared static chitnorList from construction until dispose.
 */
using System.Collections.Generic;

public class EnemyW7Chitnor : EnemyBase {

	//!
	//! WORLD 7 ENEMY
	//! same as Gum
	//! Comes out from underground and pops up, waits then follows the player
	//! 

	private const float _MOVEMENT_SPEED = 55;
	private const float _ATTACK_RANGE = 16;
	private const float _ATTACK_RESET = 0.5f;

	/// <summary>
	/// Current behaviour. Only _setState writes it, so the entry setup and the stored value stay in
	/// step.
	/// </summary>
	protected CHITNOR_STATE _state;
	/// <summary>
	/// Countdown shared by UNEARTH (the 0.5 s surface pause) and ATTACK (the 0.5 s cooldown); each
	/// of those entries reloads it.
	/// </summary>
	protected float _stateTimer;

	/// <summary>
	/// Player distance that triggers surfacing: 100, or 155 once desecration is above zero.
	/// </summary>
	private float _UNEARTH_RANGE;

	public EnemyW7Chitnor(
		float pX,
		float pY) : base(pX, pY) {

		_pickRandomFacing();
		_stateTimer = -1;

		this._setState(CHITNOR_STATE.UNDERGROUND);

		_UNEARTH_RANGE = 100 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 55 : 0);

		this.animate(ANIM.EnemyWorld7Chitnor_idle);

		chitnorList.Add(this); // add to global static array for desecration7
	}

	/// <summary>
	/// Shared by all instances; the constructor adds and dispose removes. isDead tells apart
	/// entries that are dead but still listed.
	/// </summary>
	public static List<EnemyW7Chitnor> chitnorList = new List<EnemyW7Chitnor>();
	public override void dispose() {
		chitnorList.Remove(this);

		base.dispose();
	}

	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W7_CHITNOR;
	}

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w5_chitnor, 1, 100, true, false);
	}

	protected override void _buildAsset(
		ASSET pAsset,
		string pId,
		SPRITE pSprite) {

		// force asset
		base._buildAsset(ASSET.EnemyWorld7Chitnor, pId, SPRITE.NONE);
	}

	public bool isDead() {
		return _state == CHITNOR_STATE.DEAD;
	}

	//!
	//! _____ state
	//! 

	protected enum CHITNOR_STATE {
		UNDERGROUND,
		UNEARTH,
		FOLLOWING,
		
		DEAD,

		// same as gum
		ATTACK
	}
	protected void _setState(CHITNOR_STATE pState) {
		_state = pState;

		switch (_state) {
			// Hidden start: zero alpha and a flattened scaleY make it invisible, and the UNEARTH
			// tween restores scaleY to 1.
			case CHITNOR_STATE.UNDERGROUND:
				this._targetable = false;
				this.alpha = 0;
				this.scaleY = 0.1f;

				this._onDeaggro();

				this.animate(ANIM.EnemyWorld7Chitnor_idle);

				this._velocity.to(0, 0, 0);

				break;
			case CHITNOR_STATE.UNEARTH:
				this.alpha = 1;
				// The tween grows scaleY to full over 0.1 s; its completion callback, not this
				// state change, makes the enemy targetable again.
				this._tween.tween(this, 0.1f, new Dictionary<string, float>() { { "scaleY", 1 } }, true, EASE.EASE_OUT, 0).onComplete(this._onUnearthComplete);

				// Surfacing delay: it waits 0.5 s before it starts
				// following.
				this._stateTimer = 0.5f;

				// spawn burst/emerge particle
				ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.GROUND_SAND_EMERGE_W7, 0, 1, this.pos.x, this.pos.y, 0, 3f);

				this._velocity.to(0, 0, 0);
				break;
			case CHITNOR_STATE.FOLLOWING:
				this._targetable = true;
				this._onAggro();
				break;
			case CHITNOR_STATE.DEAD:
				this._targetable = false;
				this._onDeaggro();

				// Picks one of two death animations at even odds.
				this.animate(SolterexCloud.instance.random.random() < 0.5f ? ANIM.EnemyWorld7Chitnor_dead_1 : ANIM.EnemyWorld7Chitnor_dead_2);

				break;

				//  same as gum
			case CHITNOR_STATE.ATTACK:
				// Damage lands once on entering ATTACK, and the enemy then stands still for
				// _ATTACK_RESET. FOLLOWING re-enters ATTACK at once if the player is still within
				// 16, so a player in contact takes a hit about every 0.5 s.
				this._onBeginAttack();

				this._stateTimer = _ATTACK_RESET;
				this._velocity.to(0, 0, 0);
				break;
		}
	}

	private void _onUnearthComplete() {
		this._targetable = true;

		// With desecration, surfacing also releases a spread of 2 + desecration slow green pulses,
		// e.g. 4 at desecration 2.
		if (ConstantsPlayer.instance.gameData.desecration > 0) {
			this._doFireLazySpread(2 + ConstantsPlayer.instance.gameData.desecration, ConstantsBullet.enemyGreenPulseSlow);
		}
	}

	//!
	//! ____ update
	//! 
	protected override int _collisionWidth() {
		return 10;
	}

	protected virtual int _getAttackDamage() {
		return 1;
	}

	protected override float _getInitialHealth() {
		return 3;
	}
	protected override float _desecrationHealthMultiplier {
		get {
			return 2;
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (_state) {
			case CHITNOR_STATE.UNDERGROUND:
				// Only a distance test; surfacing needs no line of sight.
				if (this._quickIsPlayerInRange(_UNEARTH_RANGE)) {
					this._setState(CHITNOR_STATE.UNEARTH);
				}

				break;
			case CHITNOR_STATE.UNEARTH:
				this._stateTimer -= dt;

				if (this._stateTimer < 0) {
					this._setState(CHITNOR_STATE.FOLLOWING);
				}
				break;
			case CHITNOR_STATE.FOLLOWING:
				if (this._quickIsPlayerInRange(_ATTACK_RANGE)) {
					this._setState(CHITNOR_STATE.ATTACK);
				} else {
					// Outside 16 units it moves toward the player through _dumbTrackPlayer at
					// speed 55.
					this._dumbTrackPlayer(dt, _MOVEMENT_SPEED);
				}
				break;
			//! same as gum
			case CHITNOR_STATE.ATTACK:
				this._stateTimer -= dt;

				if (this._stateTimer < 0) {
					this._setState(CHITNOR_STATE.FOLLOWING);
				}
				break;
		}
	}

	protected virtual void _onBeginAttack() {
		this._dealDamageToPlayer(this._getAttackDamage());
	}

	//!
	//! _____ OVERRIDE
	//!

	protected override bool _allowFlee() {
		// No fleeing while hidden or still rising, so the surfacing sequence is not cut short.
		if (this._state == CHITNOR_STATE.UNEARTH
			|| this._state == CHITNOR_STATE.UNDERGROUND) {
			return false;
		}

		return base._allowFlee();
	}

	protected override bool _allowRes() {
		return false;
	}

	protected override void _onFlee() {
		// Fleeing puts it back into the chase rather than underground.
		this._setState(CHITNOR_STATE.FOLLOWING);
		base._onFlee();
	}

	protected override void _onDeath() {
		this._setState(CHITNOR_STATE.DEAD);
		base._onDeath();
	}
}
