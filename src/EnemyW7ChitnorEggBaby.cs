/// <summary>
/// An egg that sits for 10 s and then hatches a swarm. _updateEnemy counts the hatch timer down in
/// IDLE, and _onAnimationEvent does the work at animation boundaries: it swaps the intro for the
/// idle loop, spawns 30 minor kamikaze babies when the hatch animation signals, and deletes the egg
/// after the death animation. Killing it first goes straight to DEAD, so nothing hatches. It cannot
/// resurrect, flee, be knocked back or become elite.
/// </summary>
public class EnemyW7ChitnorEggBaby : EnemyBase {

	//!
	//! World 7 [new enemy]
	//! ported from Gum Tube, smaller version of it
	//! 

	private const float _HATCH_TIMER = 10f;

	protected _ENEMY_STATE _state;

	/// <summary>
	/// Seconds left before hatching; only IDLE counts it down.
	/// </summary>
	protected float _hatchTimer;

	protected enum _ENEMY_STATE {
		IDLE,
		SPAWN_HATCH,
		DEAD
	}

	public EnemyW7ChitnorEggBaby(
		float pX,
		float pY) : base(pX, pY) {

		_pickRandomFacing();
		this._hatchTimer = _HATCH_TIMER;

		this._setState(_ENEMY_STATE.IDLE);
	}

	public override ENEMY_TYPE enemyType() {
		return ENEMY_TYPE.ENEMY_W7_CHITNOR_EGG;
	}

	public override BestiaryData bestiaryData() {
		return new BestiaryData(enemyType(), ANIM.Bestiary_w7_egg, 1, 50, false, false);
	}

	protected override void _buildAsset(
		ASSET pAsset,
		string pId,
		SPRITE pSprite) {

		// force asset
		base._buildAsset(ASSET.EnemyWorld7Egg, string.Empty, SPRITE.NONE);
	}

	protected override float _getInitialHealth() {
		return 40;
	}

	protected override float _deathFriction() {
		return 0;
	}

	protected override bool _allowRes() {
		return false;
	}

	protected override bool _allowFlee() {
		return false;
	}

	protected override bool _allowKnockback() {
		return false;
	}

	protected override bool _allowElite {
		get {
			return false;
		}
	}

	protected virtual void _setState(_ENEMY_STATE pState) {
		this._state = pState;

		switch (this._state) {
			case _ENEMY_STATE.IDLE:
				this.animate(ANIM.EnemyWorld7Egg_in);
				this._targetable = true;
				break;
			// Still targetable during the hatch animation. A kill here moves to DEAD, and the
			// spawn on the next animation event never runs.
			case _ENEMY_STATE.SPAWN_HATCH:
				this.animate(ANIM.EnemyWorld7Egg_dead);
				break;
			case _ENEMY_STATE.DEAD:
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_sfx_gameplay_organ_splat);
				this.animate(ANIM.EnemyWorld7Egg_dead);
				this._targetable = false;
				break;
		}
	}

	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);

		switch (this._state) {
			case _ENEMY_STATE.IDLE:
				this._hatchTimer -= dt;
				if (this._hatchTimer < 0) {
					this._setState(_ENEMY_STATE.SPAWN_HATCH);
				}

				break;
			case _ENEMY_STATE.DEAD:
				break;
		}
	}

	protected override void _onDeath() {
		this._setState(_ENEMY_STATE.DEAD);
		
		base._onDeath();
	}

	protected override void _onAnimationEvent() {
		switch (this._state) {
			case _ENEMY_STATE.IDLE:
				this.animate(ANIM.EnemyWorld7Egg_idle);
				break;
			case _ENEMY_STATE.SPAWN_HATCH:
				SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_EnemySpiderHatch, 0.25f);

				// spawn enemies
				for (var i = 0; i < 30; i++) {
					// All 30 spawn at the egg's x and 3 units further along y.
					ConstantsEvent.instance.spawnEnemyUnsafe(
						ENEMY_TYPE.ENEMY_W7_CHITNOR_BABY_KAMIKAZE_MINOR,
						this.pos.x,
						_pos.y + (3f),
						PARTICLE_TYPE.NONE,
						false,
						false,
						new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3), 0, 0, 0, 0));
				}

				// DEAD replays the death animation with the splat sound, and the animation event
				// after that deletes the egg.
				this._setState(_ENEMY_STATE.DEAD);

				break;
			case _ENEMY_STATE.DEAD:
				this.doDelete = true;
				break;

		}
	}
}
