/// <summary>
/// Drives a ranged enemy through four states, advanced once per frame by _updateEnemy. While idle
/// it drifts to random nearby points. Once the player is within 200 units with tiled line of sight
/// it follows at the faster speed. Within 150 it stops and fires rings of bullets through
/// _runAttack until a volley ends, then returns to following. _setState applies each state's entry
/// effects only on a real change, and _attackTime is the shared cooldown: it counts down every
/// frame and is read by _runAttack.
/// </summary>
public class EnemyW5Starchild : EnemyBase
{
	private const float _LOSE_INTEREST_RANGE = 250f;

	private const float _INTEREST_RANGE = 200f;

	private const float _ATTACK_RANGE = 150f;

	private const float _ATTACK_RESET = 0.2f;

	private const float _VOLLEY_WAIT = 1.5f;

	private const int _NUM_SPOKES = 4;

	private const int _BULLETS_PER_SPOKE = 3;

	private const int _SHOTS_PER_VOLLY = 5;

	private const float _SPOKE_SPREAD = 2f;

	private const float _MOVE_RANGE = 100f;

	private const float _MOVE_SPEED = 50f;

	private const float _MOVE_SPEED_FAST = 60f;

	private WMPoint _moveTarget;

	private EnemyW5Starchild.STARCHILD_STATE _state;

	private float _moveWait;

	private float _attackTime;

	private int _volleyCount;

	private int _volleyBullets;

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W5_STARCHILD;
	}

	public EnemyW5Starchild(float pX, float pY) : base(pX, pY)
	{
		this._pickRandomFacing();
		this._volleyCount = 0;
		this._volleyBullets = EnemyW5Starchild._SHOTS_PER_VOLLY;
		this._moveWait = this._getMoveWait();
		this._moveTarget = this._pos.copy();
		this._attackTime = -1f;
		// _state already holds IDLE as the enum default, so this call returns at once; that is why
		// the idle fields are set directly above.
		this._setState(EnemyW5Starchild.STARCHILD_STATE.IDLE);
	}

	public override void dispose()
	{
		this._moveTarget = null;
		base.dispose();
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld5Starchild, pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(this.enemyType(), ANIM.Bestiary_w5_starchild, 1, 100, true, false, 2f, false);
	}

	private float _getMoveWait()
	{
		// Returns 3 plus three times the random value; a draw of 0.5 gives a 4.5 second wait.
		return 3f + SolterexCloud.instance.random.random(string.Empty) * 3f;
	}

	private void _setState(EnemyW5Starchild.STARCHILD_STATE pState)
	{
		if (this._state == pState)
		{
			return;
		}
		switch (pState)
		{
		case EnemyW5Starchild.STARCHILD_STATE.IDLE:
			this._onDeaggro();
			this._activeOffscreen = false;
			this._targetable = true;
			this.animate(ANIM.EnemyWorld5Starchild_idle);
			this._moveWait = this._getMoveWait();
			this._velocity.to(0f, 0f, 0f);
			break;
		case EnemyW5Starchild.STARCHILD_STATE.FOLLOW:
			this._onAggro();
			this._activeOffscreen = true;
			this.animate(ANIM.EnemyWorld5Starchild_idle);
			break;
		case EnemyW5Starchild.STARCHILD_STATE.DEAD:
			this._onDeaggro();
			this._targetable = false;
			this.animate(ANIM.EnemyWorld5Starchild_dead);
			break;
		case EnemyW5Starchild.STARCHILD_STATE.ATTACK:
			this.animate(ANIM.EnemyWorld5Starchild_idle);
			this._velocity.to(0f, 0f, 0f);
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
		return 10f;
	}

	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		// A negative _attackTime means ready to fire; it is no longer decremented once below zero,
		// so it stays ready until _runAttack rearms it.
		if (this._attackTime >= 0f)
		{
			this._attackTime -= dt;
		}
		switch (this._state)
		{
		case EnemyW5Starchild.STARCHILD_STATE.IDLE:
			if (this._quickIsPlayerInRange(EnemyW5Starchild._INTEREST_RANGE) && this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0f, 0f))
			{
				this._setState(EnemyW5Starchild.STARCHILD_STATE.FOLLOW);
			}
			else
			{
				this._moveWait -= dt;
				if (this._moveWait < 0f)
				{
					// Each axis offset is a 50 to 100 magnitude multiplied by the integer from
					// getRandomInt(-1, 1), measured from the current position rather than the old
					// target.
					this._moveTarget.to(this._pos.x + SolterexCloud.instance.random.getRandomFloat(50f, 100f, string.Empty) * SolterexCloud.instance.random.getRandomInt(-1, 1, string.Empty), this._pos.y + SolterexCloud.instance.random.getRandomFloat(50f, 100f, string.Empty) * SolterexCloud.instance.random.getRandomInt(-1, 1, string.Empty), 0f);
					this._moveWait = this._getMoveWait();
				}
				this._dumbTrackPoint(dt, this._moveTarget, EnemyW5Starchild._MOVE_SPEED, 0f);
			}
			break;
		case EnemyW5Starchild.STARCHILD_STATE.ATTACK:
			this._runAttack(dt);
			this._facePlayer = true;
			break;
		case EnemyW5Starchild.STARCHILD_STATE.FOLLOW:
			{
				// Entering at 200 but leaving only beyond 250 keeps the enemy from flickering
				// between idle and follow at the edge of its range; ATTACK itself never rechecks
				// range.
				float playerRange = this._quickGetPlayerRange();
				if (playerRange <= EnemyW5Starchild._ATTACK_RANGE)
				{
					this._setState(EnemyW5Starchild.STARCHILD_STATE.ATTACK);
				}
				else if (playerRange > EnemyW5Starchild._LOSE_INTEREST_RANGE)
				{
					this._setState(EnemyW5Starchild.STARCHILD_STATE.IDLE);
				}
				else
				{
					this._dumbTrackPlayer(dt, EnemyW5Starchild._MOVE_SPEED_FAST, 0f);
					this._facePlayer = true;
				}
				break;
			}
		}
	}

	private void _runAttack(float dt)
	{
		// Each shot fires 4 spokes 90 degrees apart, each a fan of 3 bullets at -2, 0 and +2
		// degrees, so 12 bullets per shot; odd volleys rotate the whole pattern by 45 degrees.
		if (this._attackTime < 0f)
		{
			this._attackTime = EnemyW5Starchild._ATTACK_RESET;
			float angleOffset = 0f;
			float spokeAngle = 90f;
			if (this._volleyCount % 2 == 1)
			{
				angleOffset += spokeAngle / 2f;
			}
			// The shot that drops the count to zero still fires below with the rotation already
			// chosen, so a volley is five shots 0.2 seconds apart. The 1.5 second wait then also
			// holds off the next volley if FOLLOW switches straight back to ATTACK.
			if (--this._volleyBullets < 1)
			{
				this._attackTime = EnemyW5Starchild._VOLLEY_WAIT;
				this._volleyCount = (this._volleyCount + 1) % 2;
				this._volleyBullets = EnemyW5Starchild._SHOTS_PER_VOLLY;
				this._setState(EnemyW5Starchild.STARCHILD_STATE.FOLLOW);
			}
			float ang = -2f;
			for (int i = 0; i < EnemyW5Starchild._NUM_SPOKES; i++)
			{
				for (int j = 0; j < EnemyW5Starchild._BULLETS_PER_SPOKE; j++)
				{
					this._fireBulletAngle(ConstantsBullet.enemyGreenPulseSlow, angleOffset + spokeAngle * i + ang + j * EnemyW5Starchild._SPOKE_SPREAD, -5f * this.scaleX, -12f, TARGET_TYPE.PLAYER, 1f, -1f, null);
				}
			}
		}
	}

	protected override void _onFlee()
	{
		this._setState(EnemyW5Starchild.STARCHILD_STATE.IDLE);
		base._onFlee();
	}

	protected override void _onDeath()
	{
		this._setState(EnemyW5Starchild.STARCHILD_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		this._setState(EnemyW5Starchild.STARCHILD_STATE.IDLE);
		base._onRes();
	}

	/// <summary>
	/// Nothing happens here, so a dead starchild keeps its dead animation and is not flagged for
	/// deletion by this class.
	/// </summary>
	protected override void _onAnimationEvent()
	{
	}

	private enum STARCHILD_STATE
	{
		IDLE,
		FOLLOW,
		ATTACK,
		DEAD
	}
}
