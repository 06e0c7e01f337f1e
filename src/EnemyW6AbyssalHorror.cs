using UnityEngine;

/// <summary>
/// Melee enemy run by a small state machine: it idles until the player comes near, chases, lands a
/// single hit on contact, then drops back to idle.
/// </summary>
public class EnemyW6AbyssalHorror : EnemyBase {
	protected const float _AGGRO_RANGE = 250;
	protected const float _ATTACK_RANGE = 20;
	protected const float _MOVE_SPEED = 130;
	protected const float _ATTACK_RESET = 0.3f;
	protected const string _ASSET_WEIGHT = "w6_abyssal_anim";

	protected enum _ENEMY_STATE {
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD
	}
	
	protected _ENEMY_STATE _state;
	/// <summary>
	/// Seconds left in ATTACK, set to _ATTACK_RESET when the state is entered and counted down each
	/// update.
	/// </summary>
	protected float _attackTimer;


	public EnemyW6AbyssalHorror(float pX, float pY) : base(pX, pY) {
		_setState(_ENEMY_STATE.IDLE);
	}

	public override ENEMY_TYPE enemyType() {
        return ENEMY_TYPE.ENEMY_W6_ABYSSAL_HORROR;
    }

    public override BestiaryData bestiaryData() {
        return new BestiaryData(enemyType(), ANIM.Bestiary_w6_abyssal_horror, 1, 1000, false, false, 2);
    }
	
	/// <summary>
	/// Death bullet is enabled only when the saved desecration level is 3 or more.
	/// </summary>
	protected override bool _fireDeathBullet { get { return ConstantsPlayer.instance.gameData.desecration >= 3; } }
	protected override void _doFireDeathBullet(BulletProp pProp = null) {
		_fireBulletAtTarget(ConstantsBullet.playerMortar, _player, 0, -28);
	}
	
    protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {
		// The weight table is keyed by a constant name, so it is filled only while empty; later
		// calls reuse it. Each of the three variants has weight 10, giving about a one-in-three
		// chance each.
		if (SolterexCloud.instance.random.getWeightSize(_ASSET_WEIGHT) < 1) {
			SolterexCloud.instance.random.startWeight(_ASSET_WEIGHT);
			SolterexCloud.instance.random.addWeight(ASSET.EnemyWorld6AbyssalHorror1, 10, _ASSET_WEIGHT);
			SolterexCloud.instance.random.addWeight(ASSET.EnemyWorld6AbyssalHorror2, 10, _ASSET_WEIGHT);
			SolterexCloud.instance.random.addWeight(ASSET.EnemyWorld6AbyssalHorror3, 10, _ASSET_WEIGHT);
		}
		
		// The incoming id and sprite are ignored; the chosen variant is passed with an empty id
		// and SPRITE.NONE.
		base._buildAsset(SolterexCloud.instance.random.getWeight<ASSET>(_ASSET_WEIGHT, "levelgen"), string.Empty, SPRITE.NONE);
	}

	protected override float _getInitialHealth() {
		return 2;
	}

	/// <summary>
	/// Entry actions run on every call, so setting the same state again repeats them.
	/// </summary>
	protected virtual void _setState(_ENEMY_STATE pState) {
		_state = pState;

		switch(_state) {
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				animate("idle");
				break;
			case _ENEMY_STATE.FOLLOW:
				_onAggro();
				break;
			case _ENEMY_STATE.ATTACK:
				// Damage is dealt once, on entering ATTACK, not on each update.
				_dealDamageToPlayer(1, float.NegativeInfinity);
				_attackTimer = _ATTACK_RESET;
				break;
			case _ENEMY_STATE.DEAD:
				animate("dead");
				_targetable = false;
				break;
		}
	}
	
	protected override void _updateEnemy(float dt) {
		base._updateEnemy(dt);
		
		switch(_state) {
			case _ENEMY_STATE.IDLE:
				if (_quickIsPlayerInRange(_AGGRO_RANGE)) {
					_setState(_ENEMY_STATE.FOLLOW);
				}
				break;
			case _ENEMY_STATE.FOLLOW:
				if (_quickIsPlayerInRange(_ATTACK_RANGE)) {
					_setState(_ENEMY_STATE.ATTACK);
				} else {
					_dumbTrackPlayer(dt, _MOVE_SPEED);
				}
				break;
			case _ENEMY_STATE.ATTACK:
				// With the player still within _AGGRO_RANGE, IDLE moves straight back to FOLLOW.
				// So, for example, a player in contact is hit about once every 0.3 seconds plus a
				// few frames.
				_attackTimer -= dt;
				if (_attackTimer < 0) {
					_setState(_ENEMY_STATE.IDLE);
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
	
	protected override void _onHit() {
		base._onHit();
	}
}
