/*
 * A flying ranged enemy keeps the player within a distance band. Under 120 it moves with a 180
 * offset while facing the player. Over 175 it tracks with 0. In between it hovers and fires
 * tracking confusion shots in volleys. Once aggroed it stays in FOLLOW until death, because no
 * FOLLOW branch returns to IDLE. On death, above desecration 1, it fires a ring of six confusion
 * bullets. The DEAD state flags the shadow for deletion, and the next animation event deletes the
 * bat.
 */
using UnityEngine;

public class EnemyW4SuccubusBat : EnemyBase
{
	protected enum _ENEMY_STATE
	{
		IDLE,
		FOLLOW,
		DEAD,
	}

	protected const float _AGGRO_RANGE = 200.0f;
	protected const float _ATTACK_RANGE = 175.0f;
	protected const float _CLOSE_RANGE = 120.0f;
	protected const float _MOVE_SPEED = 50.0f;

	protected const float _ATTACK_WAIT = 2.5f;
	protected const float _ATTACK_RESET = 0.5f;

	protected _ENEMY_STATE _state;
	protected float _attackTimer;

	protected int _volleyShotsLeft;
	protected int _shotsPerVolley;

	public EnemyW4SuccubusBat(float pX, float pY)
		: base(pX, pY)
	{
		_pickRandomFacing();
		_setState(_ENEMY_STATE.IDLE);
		// Volley size is 1 at level 0, 2 at levels 1 and 2, and 3 for any other value.
		switch (ConstantsPlayer.instance.gameData.desecration)
		{
			case 0:
				_shotsPerVolley = 1;
			break;

			case 1:
			case 2:
				_shotsPerVolley = 2;
			break;

			default:
				_shotsPerVolley = 3;
				break;
		}

		_volleyShotsLeft = _shotsPerVolley;
	}

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W4_SUCCUBUS_BAT;
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(),
			ANIM.Bestiary_w4_succubus_bat, 1, 100, true);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld4DemonSuccubusBat, string.Empty, SPRITE.NONE);
	}

	/** EnemyBase Overrides */
	protected override float _getInitialHealth()
	{
		return 3;
	}

	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 2;
		}
	}

	public override bool hasShadow
	{
		get
		{
			return true;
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
				animate(ANIM.EnemyWorld4DemonSuccubusBat_idle);
				break;

			case _ENEMY_STATE.FOLLOW:
				// The first shot comes 0.5 seconds after aggro.
				_attackTimer = _ATTACK_RESET;
				_onAggro();
			break;

			case _ENEMY_STATE.DEAD:
				animate(ANIM.EnemyWorld4DemonSuccubusBat_dead);
				_targetable = false;
				_shadow.doDelete = true;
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

				if (dist < _CLOSE_RANGE)
				{
					_dumbTrackPlayer(dt, _MOVE_SPEED, 180);
					_facePlayer = true;
				}
				else if (dist > _ATTACK_RANGE)
				{
					_dumbTrackPlayer(dt, _MOVE_SPEED, 0);
				}
				else
				{
					_facePlayer = true;
					// The timer keeps counting in every band, but shots fire only while hovering
					// in the 120–175 band.
					_velocity.to(0, 0);
					if (_attackTimer < 0)
					{
						_runAttack();
					}
				}
			break;

			case _ENEMY_STATE.DEAD:
			break;
		}
	}

	private void _runAttack()
	{
		_fireBulletAtTarget(ConstantsBullet.enemyConfusionTrack, _player,
			0, -24);
		
		// The count is decremented before the test. With 3 shots per volley, the first two shots
		// each set a 0.5-second gap. The third starts a 2.5-second wait (1.25 above level 1) and
		// refills the count.
		if ((--_volleyShotsLeft) < 1)
		{
			_attackTimer = _ATTACK_WAIT;
			if (ConstantsPlayer.instance.gameData.desecration > 1)
			{
				_attackTimer *= 0.5f;
			}
			_volleyShotsLeft = _shotsPerVolley;
		}
		else
		{
			_attackTimer = 0.5f;
		}
	}

	protected override void _onDeath()
	{
		_setState(_ENEMY_STATE.DEAD);

		if (ConstantsPlayer.instance.gameData.desecration > 1)
		{
			_workPoint.to(1, 0, 0);
			// The point is set once to unit length. rotateTo takes each absolute angle, 0, 60, …
			// 300, from the integer 360 / 6.
			int s = 6;
			for (int i = 0; i < s; ++i)
			{
				Debug.Log("fire hearts!");
				_workPoint.rotateTo(i * (360 / s));
				_fireBulletAngle(ConstantsBullet.enemyConfusion, _workPoint.angle);
			}
		}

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
			case _ENEMY_STATE.DEAD:
				// Deletion is left to the death animation's event, so the corpse stays until it
				// plays.
				doDelete = true;
			break;
		}
	}
}
