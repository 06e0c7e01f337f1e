/*
 * A ranged enemy lobs a mortar shot at the player's position. It idles until the player is within
 * 150 and visible, then closes to 80 and stands still. When its attack timer has run out and the
 * player is within attack range and visible, it enters ATTACK, which fires on entry. It goes back
 * to IDLE when the timer expires or an animation event arrives. Idle re-arms the timer, so each
 * shot needs another aggro check. Desecration widens the range, shortens the timers, raises health
 * and swaps in a chaotic mortar.
 */
using UnityEngine;

public class EnemyW4Incubus : EnemyBase
{
	protected enum _ENEMY_STATE
	{
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD,
	}

	protected const float _AGGRO_RANGE = 150.0f;
	protected const float _CLOSE_RANGE = 80.0f;
	protected const float _MOVE_SPEED = 35.0f;
	protected const float _ATTACK_COOLDOWN = 1.0f;

	protected _ENEMY_STATE _state;
	protected float _attackTimer;

	protected float _ATTACK_RANGE;
	protected float _ATTACK_RESET;

	public EnemyW4Incubus(float pX, float pY)
		: base(pX, pY)
	{
		_pickRandomFacing();
		_setState(_ENEMY_STATE.IDLE);
		// Range grows by 22 per desecration level, so level 0 gives 100 and level 2 gives 144.
		_ATTACK_RANGE = 100 + (ConstantsPlayer.instance.gameData.desecration) * 22;
		// The post-shot wait shrinks by 0.1 per level: 0.6 at level 0 and 0.4 at level 2.
		_ATTACK_RESET = 0.6f + (ConstantsPlayer.instance.gameData.desecration) * - 0.1f;
	}

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W4_INCUBUS;
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(),
			ANIM.Bestiary_w4_demon_incubus, 1, 100, true);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld4DemonIncubus, string.Empty, SPRITE.NONE);
	}

	/** EnemyBase Overrides */
	protected override float _getInitialHealth()
	{
		// Health is 6, or 10 at desecration 3 or above.
		return 6 + (ConstantsPlayer.instance.gameData.desecration >= 3 ? 4 : 0);
	}

	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 3;
		}
	}

	protected virtual void _setState(_ENEMY_STATE pState)
	{
		// Unlike the red runner, this setter runs the entry actions even when re-entering the same
		// state.
		_state = pState;

		switch (_state)
		{
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				// The first delay after aggro is 1 - level/3 seconds: 1 at level 0, about 0.67 at
				// level 1. At level 3 or higher it is at or below zero, so the first FOLLOW update
				// can fire.
				_attackTimer = 1 - ConstantsPlayer.instance.gameData.desecration * (0.33333334f);
				animate(ANIM.EnemyWorld4DemonIncubus_idle);
			break;

			case _ENEMY_STATE.FOLLOW:
				_onAggro();
			break;

			case _ENEMY_STATE.ATTACK:
				animate(ANIM.EnemyWorld4DemonIncubus_attack);

				BulletProp prop = ConstantsBullet.playerMortar;
				if (ConstantsPlayer.instance.gameData.desecration > 0)
				{
					prop = ConstantsBullet.playerMortarChaotic;
				}

				// The shot aims at the player's current position with a -24 y offset.
				_fireBulletAtPoint(prop, _player.pos, 0f, -24);
				prop = null;
				_attackTimer = _ATTACK_RESET;
				_velocity.to(0, 0, 0);
			break;

			case _ENEMY_STATE.DEAD:
				animate(ANIM.EnemyWorld4DemonIncubus_dead1);
				_targetable = false;
			break;
		}
	}

	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);

		switch (_state)
		{
			case _ENEMY_STATE.IDLE:
				if (_quickIsPlayerInRange(_AGGRO_RANGE) &&
					_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
				{
					_setState(_ENEMY_STATE.FOLLOW);
				}
				break;

			case _ENEMY_STATE.FOLLOW:
				_attackTimer -= dt;

				float dist = _quickGetPlayerRange();
				// Attacking takes priority. Otherwise the incubus approaches until within 80 and
				// then stops.
				if (_attackTimer < 0 &&
					dist <= _ATTACK_RANGE &&
					_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
				{
					_setState(_ENEMY_STATE.ATTACK);
				}
				else if (dist > _CLOSE_RANGE)
				{
					_smartTrackPlayer(dt, _MOVE_SPEED);
				}
				else
				{
					_velocity.to(0, 0, 0);
				}
			break;

			case _ENEMY_STATE.ATTACK:
				// The timer here counts down the _ATTACK_RESET set when the shot was fired.
				_attackTimer -= dt;

				if (_attackTimer < 0)
				{
					_setState(_ENEMY_STATE.IDLE);
				}
			break;

			case _ENEMY_STATE.DEAD:
			break;
		}
	}

	protected override void _onDeath()
	{
		ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED_CHONKY, pos.x, pos.y,
			PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3)),
			string.Empty);
		_setState(_ENEMY_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		_setState(_ENEMY_STATE.IDLE);
		base._onRes();
	}

	protected override void _onHit()
	{
		base._onHit();

	}

	protected override void _onAnimationEvent()
	{
		switch (_state)
		{
			// The animation event can end the attack before _ATTACK_RESET has elapsed.
			case _ENEMY_STATE.ATTACK:
				_setState(_ENEMY_STATE.IDLE);
				break;
		}

		return;
	}
}
