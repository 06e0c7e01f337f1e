/*
 * A melee enemy runs on a small state machine. It idles until the player is within 175 units and
 * in tiled line of sight, then walks after them. Once it is within 150, can see the player and its
 * half-second cooldown has run out, it charges in a straight line at the angle it locked when the
 * charge began. Contact damage comes from _attemptAttack, which is limited by _attackCooldown. A
 * wall hit ends the charge: it resets the cooldown, goes back to idle, knocks the runner back and
 * puffs dust. Desecration speeds up the charge and makes charges, wall hits and death spawn chonky
 * runners.
 */
using UnityEngine;

public class EnemyW4DemonRunnerRed : EnemyBase 
{
	private enum RUNNER_STATE
	{
		IDLE,
		FOLLOW,
		DEAD,
		ATTACK,

		CHARGE,
	}
	const float _COOLDOWN_LENGTH = .5f;
	const float _CHARGE_LENGTH = 300.0f;
	const float _VISION_RANGE = 175.0f;
	const float _SLOW_RANGE = 150.0f;
	const float _DUST_PARTICLE_TIMER = .2f;
	const float _MOVE_SPEED = 40f;
	RUNNER_STATE _state;
	protected float _attackCooldown;
	private float _timerParticles;

	float _chargeAngle;
	float _cooldownTimer;

	public EnemyW4DemonRunnerRed(float pX, float pY)
		: base(pX, pY)
	{
		_pickRandomFacing();

		// A negative cooldown lets the first contact attack at once, because _attemptAttack only
		// needs a value of zero or less.
		_attackCooldown = -1.0f;
		_cooldownTimer = _COOLDOWN_LENGTH;
		// _state starts at its default, IDLE, so this call returns at the equality check without
		// running the idle entry actions; the animate call below covers the idle animation.
		_setState(RUNNER_STATE.IDLE);
		animate("idle");
	}

	public override bool hasShadow
	{
		get
		{
			return true;
		}
	}

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED;
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(),
								ANIM.Bestiary_w4_runner_red,
								1, 100, true);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld4DemonRunnerRed, pId, SPRITE.NONE);
	}

	float _ATTACK_COOLDOWN
	{
		get
		{
			return 1.0f;
		}
	}

	void _setState(RUNNER_STATE pState)
	{
		// Asking for the current state does nothing, so entry actions such as locking the charge
		// angle run only on a real change of state.
		if (_state == pState)
			return;

		switch (pState)
		{
		case RUNNER_STATE.IDLE:
			_onDeaggro();
			_targetable = true;
			animate(ANIM.EnemyWorld4DemonRunnerRed_idle);
			_velocity.to(0, 0, 0);
			break;
		case RUNNER_STATE.FOLLOW:
			_onAggro();
			_attackCooldown = -1.0f;
			_activeOffscreen = true;
			animate(ANIM.EnemyWorld4DemonRunnerRed_idle);
			break;
		case RUNNER_STATE.CHARGE:
			_velocity.to(1, 0, 0);
			_attackCooldown = -1.0f;
			// The angle is captured once, here, and the charge keeps this heading until a wall
			// collision ends it.
			_chargeAngle = _calcPlayerAngle();
			animate(ANIM.EnemyWorld4DemonRunnerRed_idle);
			break;
		case RUNNER_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate
			(
				SolterexCloud.instance.random.random() < 0.5f ?
				ANIM.EnemyWorld4DemonRunnerRed_dead2 :
				ANIM.EnemyWorld4DemonRunnerRed_dead1
			);

			break;

		case RUNNER_STATE.ATTACK:
			_onBeginAttack();
			_attackCooldown = -1.0f;
			animate(ANIM.EnemyWorld4DemonRunnerRed_idle);
			_velocity.to(0, 0, 0);
			break;
		}

		_state = pState;
	}

	/** EnemyBase Overrides */
	protected override int _collisionWidth()
	{
		return 10;
	}

	protected virtual float _getAttackReset()
	{
		return _COOLDOWN_LENGTH;
	}

	protected virtual float _getAttackRange()
	{
		return  21f;
	}

	protected virtual int _getAttackDamage()
	{
		return 1;
	}

	protected override float _getInitialHealth()
	{
		return 10;
	}

	protected internal float _movementSpeedChargeMult
	{
		get
		{
			// The multiplier is 3 plus 0.65 per desecration level, capped at an extra 2.75. At
			// level 0 the charge runs at 40 × 3 = 120. At level 2 the multiplier is 3 + 1.3 = 4.3.
			// At level 5 it would be 3 + 3.25, so the cap holds it at 5.75.
			return 3f + Mathf.Min(ConstantsPlayer.instance.gameData.desecration * 0.65f, 2.75f);
		}
	}

	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		
		// The cooldown only ticks while it is positive, so the -1 set when entering a state stays
		// put until an attack sets it to 1 second.
		if (_attackCooldown > 0)
			_attackCooldown -= dt;

		switch (_state)
		{
		case RUNNER_STATE.IDLE:
		{
			if (_quickIsPlayerInRange(_VISION_RANGE))
			{
				if (_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
				{
					_setState(RUNNER_STATE.FOLLOW);
				}
			}

			break;
		}
		case RUNNER_STATE.FOLLOW:
		{
			float dist = _quickGetPlayerRange();
			// This timer only counts down in FOLLOW. A wall collision refills it, so the runner
			// must walk for at least 0.5 seconds before its next charge.
			_cooldownTimer -= dt;

			// The runner keeps walking while it is far, still cooling down, or cannot see the
			// player. Otherwise it switches to CHARGE.
			if (dist > _SLOW_RANGE ||
				_cooldownTimer > 0 || 
				!_checkTiledLineOfSight(_pos.x, _pos.y, _player.pos))
			{
				_smartTrackPlayer(dt, _MOVE_SPEED);
			}
			else if (_cooldownTimer <= 0)
			{
				_setState(RUNNER_STATE.CHARGE);
			}

			// The contact check runs whichever movement branch was taken, so the runner can hit
			// while still walking.
			if (dist <= _getAttackRange())
			{
				_attemptAttack();
			}

			break;
		}
		case RUNNER_STATE.CHARGE:
			_trackAngle(dt, _chargeAngle, _MOVE_SPEED * _movementSpeedChargeMult);

			if (_quickIsPlayerInRange(_getAttackRange()))
			{
				_attemptAttack();
			}

			// A dust puff appears every 0.2 seconds of charging. Above desecration 1, each puff
			// also drops a chonky runner offset 10 units on y.
			_timerParticles -= dt;
			if (_timerParticles <= 0)
			{
				_timerParticles = _DUST_PARTICLE_TIMER;

				ConstantsEvent.instance.spawnParticle(null, PARTICLE_TYPE.DUST_POOF, float.NegativeInfinity,
				1, _pos.x, _pos.y, 0, -10, 0);

				if (ConstantsPlayer.instance.gameData.desecration > 1)
				{
					ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED_CHONKY, _pos.x, _pos.y - 10,
						PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3)),
						string.Empty);
				}
			}

			break;

		case RUNNER_STATE.ATTACK:
			// Entering ATTACK sets the cooldown to -1, so this decrement keeps it negative and the
			// state returns to IDLE on its first update.
			_attackCooldown -= dt;
			if (_attackCooldown < 0)
			{
				_setState(RUNNER_STATE.IDLE);
			}
			break;
		}
	}

	protected override void _onWallCollision(float pX, float pY)
	{
		if (_state == RUNNER_STATE.CHARGE)
		{
			// Refilling the cooldown before going idle means the runner has to re-aggro and walk
			// for 0.5 seconds before it can charge again.
			_cooldownTimer = _COOLDOWN_LENGTH;
			_setState(RUNNER_STATE.IDLE);
			_workPoint.to(pX, pY, 0);
			// The collision point is reversed and its angle used, so the knockback pushes opposite
			// to that vector.
			_workPoint.reverse();
			knockback(_workPoint.angle, 70f, .21f);

			//Puff out particles!
			int s = 3;
			for (int i = 0; i < s; ++i)
			{
				_workPoint.to(10, 0, 0);
				// The integer 360 / 3 = 120 places the three puffs at 0, 120 and 240 degrees, each
				// 10 units from the runner.
				_workPoint.rotateTo(360 / s * i);
				_workPoint.addPoint(_pos);

				ConstantsEvent.instance.spawnParticle(_workPoint.copy(), PARTICLE_TYPE.DUST_POOF, float.NegativeInfinity,
				1, 0, 0, 0, -10, 0);

				// The wall-hit spawn needs desecration above 0, while the charge-trail spawn needs
				// it above 1.
				if (ConstantsPlayer.instance.gameData.desecration > 0)
				{
					ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED_CHONKY, _workPoint.x, _workPoint.y - 10,
						PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3)),
						string.Empty);
				}
			}
		}
	}

	void _attemptAttack()
	{
		// A hit lands only when the cooldown has expired, then blocks further hits for 1 second.
		if (_attackCooldown <= 0)
		{
			_onBeginAttack();
			_attackCooldown = _ATTACK_COOLDOWN;
		}
	}

	protected virtual void _onBeginAttack()
	{
		_dealDamageToPlayer(_getAttackDamage());
	}

	/*************
	 EX: Notify this entity that it should attempt to flee the player.
	 */
	protected override void _onFlee()
	{
		_setState(RUNNER_STATE.IDLE);
		base._onFlee();
	}

	protected override void _onDeath()
	{
		// The chonky runner is spawned before the state turns DEAD and before the base death
		// handling.
		ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED_CHONKY, pos.x, pos.y,
			PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3)),
			string.Empty);
		_setState(RUNNER_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		_setState(RUNNER_STATE.IDLE);
		base._onRes();
	}
}
