/// <summary>
/// Controls a melee enemy that wanders when idle, chases the player on sight and hurts on contact.
/// Its three states run through _setState, which applies entry effects only on real changes.
/// _updateEnemy picks a random point within ±100 units after each wait, switches to FOLLOW when the
/// player is within 200 units with tiled line of sight, and drops back to idle beyond 250. Death
/// turns off collision and the next animation event flags it for deletion; it cannot be revived.
/// </summary>
public class EnemyW5Vargouille : EnemyBase
{
	private const float _LOSE_INTEREST_RANGE = 250f;

	private const float _INTEREST_RANGE = 200f;

	private const float _ATTACK_RANGE = 25f;

	private const float _ATTACK_RESET = 0.3f;

	private const float _MOVE_RANGE = 100f;

	private const float _MOVE_SPEED = 45f;

	private WMPoint _moveTarget;

	private EnemyW5Vargouille.VARGOUILLE_STATE _state;

	private float _attackTime;

	private float _moveWait;

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W5_VARGOUILLE;
	}

	public EnemyW5Vargouille(float pX, float pY) : base(pX, pY)
	{
		this._pickRandomFacing();
		this._moveTarget = this._pos.copy();
		this._attackTime = -1f;
		// _state defaults to IDLE, so this returns at once and _moveWait stays 0, which makes the
		// first idle update choose a wander target.
		this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.IDLE);
	}

	public override void dispose()
	{
		this._moveTarget = null;
		base.dispose();
	}

	protected override bool _fireDeathBullet
	{
		get
		{
			// A death bullet is fired only at desecration levels above 1.
			return ConstantsPlayer.instance.gameData.desecration > 1;
		}
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld5Vargouille, pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(this.enemyType(), ANIM.Bestiary_w5_vargouille, 1, 1000, true, false, 2f, false);
	}

	private float _getMoveWait()
	{
		return 3f + SolterexCloud.instance.random.random(string.Empty) * 3f;
	}

	private void _setState(EnemyW5Vargouille.VARGOUILLE_STATE pState)
	{
		if (this._state == pState)
		{
			return;
		}
		switch (pState)
		{
		case EnemyW5Vargouille.VARGOUILLE_STATE.IDLE:
			this._onDeaggro();
			this._targetable = true;
			this.animate(ANIM.EnemyWorld5Vargouille_idle);
			this._moveWait = this._getMoveWait();
			this._velocity.to(0f, 0f, 0f);
			break;
		case EnemyW5Vargouille.VARGOUILLE_STATE.FOLLOW:
			this._onAggro();
			this._activeOffscreen = true;
			this.animate(ANIM.EnemyWorld5Vargouille_idle);
			break;
		case EnemyW5Vargouille.VARGOUILLE_STATE.DEAD:
			this._onDeaggro();
			this._doCollision = false;
			this._targetable = false;
			this.animate(ANIM.EnemyWorld5Vargouille_die);
			break;
		}
		this._state = pState;
	}

	protected override int _collisionWidth()
	{
		return 12;
	}

	protected override float _getInitialHealth()
	{
		return 1f;
	}

	protected override bool _allowRes()
	{
		return false;
	}

	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		if (this._attackTime >= 0f)
		{
			this._attackTime -= dt;
		}
		EnemyW5Vargouille.VARGOUILLE_STATE state = this._state;
		switch (state)
		{
		case EnemyW5Vargouille.VARGOUILLE_STATE.IDLE:
		{
			if (this._quickIsPlayerInRange(EnemyW5Vargouille._INTEREST_RANGE) && this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0f, 0f))
			{
				this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.FOLLOW);
				break;
			}
			if (this._moveWait >= 0f)
			{
				this._moveWait -= dt;
				if (this._moveWait < 0f)
				{
					this._moveTarget.to(this._pos.x + SolterexCloud.instance.random.getRandomFloat(-100f, 100f, string.Empty), this._pos.y + SolterexCloud.instance.random.getRandomFloat(-100f, 100f, string.Empty), 0f);
				}
			}
			// The range checked is a single frame of travel at the modified speed of 45. When it
			// fails, the enemy stops and, if the wait had run out, a new one is started.
			if (this._quickIsPointInRange(this._moveTarget, this._getModifiedSpeed(45f) * dt))
			{
				this._dumbTrackPoint(dt, this._moveTarget, 45f, 0f);
			}
			else
			{
				if (this._moveWait < 0f)
				{
					this._moveWait = this._getMoveWait();
				}
				this._velocity.to(0f, 0f, 0f);
			}
			break;
		}
		case EnemyW5Vargouille.VARGOUILLE_STATE.FOLLOW:
			// Entering at 200 and leaving past 250 gives hysteresis; line of sight is not
			// rechecked while following.
			if (!this._quickIsPlayerInRange(EnemyW5Vargouille._LOSE_INTEREST_RANGE))
			{
				this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.IDLE);
			}
			else
			{
				this._dumbTrackPlayer(dt, 45f, 0f);
				this._facePlayer = true;
				// Damage of 1 is requested on each update in which the player is within 25 units,
				// and the chase continues meanwhile.
				if (this._quickIsPlayerInRange(EnemyW5Vargouille._ATTACK_RANGE))
				{
					this._doAttack();
				}
			}
			break;
		}
	}

	private void _doAttack()
	{
		this._dealDamageToPlayer(1f, float.NegativeInfinity);
	}

	protected override void _onFlee()
	{
		this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.IDLE);
		base._onFlee();
	}

	protected override void _onDeath()
	{
		this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		this._setState(EnemyW5Vargouille.VARGOUILLE_STATE.IDLE);
		base._onRes();
	}

	protected override void _onAnimationEvent()
	{
		EnemyW5Vargouille.VARGOUILLE_STATE state = this._state;
		// Any animation event while dead deletes the enemy; events in other states are ignored.
		if (state == EnemyW5Vargouille.VARGOUILLE_STATE.DEAD)
		{
			this.doDelete = true;
		}
	}

	private enum VARGOUILLE_STATE
	{
		IDLE,
		FOLLOW,
		DEAD
	}
}
