/*
 * A melee skeleton chases without checking line of sight. It aggroes within 180 and chases at 50.
 * Within 20 it enters ATTACK, which deals 1 damage on entry and then waits 0.3 seconds facing the
 * player before going back to IDLE. While the player stays close, each IDLE → FOLLOW → ATTACK pass
 * takes two updates, so hits land about every 0.3 seconds plus those two updates. The constructor
 * also registers phase 1 with an aimed-burst attack component that uses enemyGreenShort bullets.
 */
using UnityEngine;

public class EnemyW4SkeletonCagedBlack : EnemyBase 
{
	protected enum _ENEMY_STATE
	{
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD,
	}

	protected const float _AGGRO_RANGE = 180.0f;
	protected const float _ATTACK_RANGE = 20.0f;
	protected const float _MOVE_SPEED = 50.0f;
	protected const float _ATTACK_RESET = 0.3f;

	protected _ENEMY_STATE _state;
	protected float _attackTimer;

	public EnemyW4SkeletonCagedBlack(float pX, float pY)
		: base(pX, pY)
	{
		_pickRandomFacing();
		_setState(_ENEMY_STATE.IDLE);
		// This runs before addPhase, which reads _modsAttack for the component.
		refreshModsAttack();
		addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
			new ComponentAttackInfo
			(
				COMPONENTS_ATTACK.COMP_ATTACK_AIMED_BURST,
				_modsAttack,
				ConstantsBullet.enemyGreenShort,
				0.25f, 4
			));
	}

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W4_SKELETON_CAGED_BLACK;
	}

	protected override int _lootTier
	{
		get
		{
			return 1;
		}
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(),
			ANIM.Bestiary_w4_skeleton_caged, 1, 100, true);
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld4SkeletonCagedBlack, string.Empty, SPRITE.NONE);
	}

	/** Components Description Settings */
	public override float firingOffsetY
	{
		get
		{
			return -12;
		}
	}

	/** EnemyBase Overrides */
	protected override float _getInitialHealth()
	{
		return 10;
	}

	protected virtual void _setState(_ENEMY_STATE pState)
	{
		_state = pState;

		switch (_state)
		{
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				animate(ANIM.EnemyWorld4SkeletonCagedBlack_idle);
				break;

			case _ENEMY_STATE.FOLLOW:
				_onAggro();
				break;

			case _ENEMY_STATE.ATTACK:
				animate(ANIM.EnemyWorld4SkeletonCagedBlack_idle);
				// Damage is dealt once, on entering the state, and not while the timer runs.
				_dealDamageToPlayer(1);
				_attackTimer = _ATTACK_RESET;
			break;

			case _ENEMY_STATE.DEAD:
				animate(ANIM.EnemyWorld4SkeletonCagedBlack_dead1);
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
				if (_quickIsPlayerInRange(_AGGRO_RANGE))
				{
					_setState(_ENEMY_STATE.FOLLOW);
				}
				break;

			case _ENEMY_STATE.FOLLOW:
				if (_quickIsPlayerInRange(_ATTACK_RANGE))
				{
					_setState(_ENEMY_STATE.ATTACK);
				}
				else
				{
					_smartTrackPlayer(dt, _MOVE_SPEED);
					// The skeleton faces the player while chasing as well as while attacking.
					_facePlayer = true;
				}
			break;

			case _ENEMY_STATE.ATTACK:
				_attackTimer -= dt;
				_facePlayer = true;
				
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
