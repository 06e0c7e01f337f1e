/*
 * A ranged enemy winds up a fireball. It idles until the player is within 200 and visible, and
 * follows until the player is within 150 and visible. Then it stops, plays the attack animation,
 * waits _ATTACK_RESET facing the player, fires at the player's position at that moment and returns
 * to IDLE. Each shot therefore needs a fresh aggro check. Desecration shortens the wind-up, and
 * death always spawns a chonky runner.
 */
using UnityEngine;

public class EnemyW4Succubus : EnemyBase
{
	protected enum _ENEMY_STATE
	{
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD,
	}

	protected const float _AGGRO_RANGE = 200.0f;
	protected const float _ATTACK_RANGE = 150.0f;
	protected const float _MOVE_SPEED = 40.0f;

	protected _ENEMY_STATE _state;
	protected float _attackTimer;

	protected float _ATTACK_RESET;

	public EnemyW4Succubus(float pX, float pY)
		: base(pX, pY)
	{
		_pickRandomFacing();
		_setState(_ENEMY_STATE.IDLE);
		// The wind-up is 0.6 - 0.12 × level: 0.6 at level 0, 0.36 at level 2 and 0 at level 5, in
		// which case the shot fires on the first ATTACK update.
		_ATTACK_RESET = 0.6f - (ConstantsPlayer.instance.gameData.desecration) * (0.12f);
	}

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W4_SUCCUBUS;
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(),
			ANIM.Bestiary_w4_succubus_satyr, 1, 100, true);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld4DemonSuccubusSatyr, string.Empty, SPRITE.NONE);
	}

	/** EnemyBase Overrides */
	protected override float _getInitialHealth()
	{
		return 5;
	}

	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 4;
		}
	}

	protected virtual void _setState(_ENEMY_STATE pState)
	{
		_state = pState;

		switch (_state)
		{
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				animate(ANIM.EnemyWorld4DemonSuccubusSatyr_idle);
				break;

			case _ENEMY_STATE.FOLLOW:
				_onAggro();
			break;

			case _ENEMY_STATE.ATTACK:
				animate(ANIM.EnemyWorld4DemonSuccubusSatyr_attack);
				_attackTimer = _ATTACK_RESET;
				_velocity.to(0, 0, 0);
			break;

			case _ENEMY_STATE.DEAD:
				animate(ANIM.EnemyWorld4DemonSuccubusSatyr_dead1);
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
				// Both range and line of sight are needed. If either fails, it keeps tracking the
				// player.
				if (_quickIsPlayerInRange(_ATTACK_RANGE) &&
					_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
				{
					_setState(_ENEMY_STATE.ATTACK);
				}
				else
				{
					_smartTrackPlayer(dt, _MOVE_SPEED);
				}
			break;

			case _ENEMY_STATE.ATTACK:
				_attackTimer -= dt;
				_facePlayer = true;
				
				if (_attackTimer < 0)
				{
					// The aim is taken when the wind-up ends, not when the attack began.
					_fireBulletAtPoint(ConstantsBullet.enemyFireBall, _player.pos,
						0, -24);
					_setState(_ENEMY_STATE.IDLE);
				}
			break;

			case _ENEMY_STATE.DEAD:
			break;
		}
	}

	protected override void _onDeath()
	{
		// The chonky runner is spawned before the state turns DEAD and before the base death
		// handling.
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
}
