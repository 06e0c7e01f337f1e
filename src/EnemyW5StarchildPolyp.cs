/// <summary>
/// Runs a slow floating enemy whose shooting is paced by a blink cycle as well as a three-state
/// machine. When idle it wanders toward random points. After spotting the player within 200 units
/// with tiled line of sight, it follows, holds about 80 units away, and fires aimed fans while
/// within 170. _runAttack parks _attackTime at 200 after a volley, and the OPEN entry in
/// _setEyeState sets it back to -1, so each reopening of the eye unlocks a new volley.
/// _onAnimationEvent drives the blinks and deletes the enemy once dead.
/// </summary>
public class EnemyW5StarchildPolyp : EnemyBase
{
	private const float _LOSE_INTEREST_RANGE = 250f;

	private const float _INTEREST_RANGE = 200f;

	private const float _ATTACK_RANGE = 170f;

	private const float _ATTACK_RESET = 0.2f;

	private const int _BULLETS_PER_SPOKE = 3;

	private const int _SHOTS_PER_VOLLY = 3;

	private const float _SPOKE_SPREAD = 2f;

	private const float _MOVE_RANGE = 100f;

	private const float _CLOSE_RANGE = 80f;

	private const float _MOVE_SPEED = 35f;

	private WMPoint _moveTarget;

	private EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE _state;

	private EnemyW5StarchildPolyp.STARCHILD_EYE_STATE _eyeState;

	private float _attackTime;

	private float _moveWait;

	private int _volleyBullets;

	/// <summary>
	/// Starts at 1 because the constructor's OPEN request returns early, OPEN being the default, so
	/// the first animation event while open triggers a blink.
	/// </summary>
	private int _blinkDelay = 1;

	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W5_STARCHILD_POLYP;
	}

	public EnemyW5StarchildPolyp(float pX, float pY) : base(pX, pY)
	{
		this._pickRandomFacing();
		this._moveTarget = this._pos.copy();
		this._attackTime = -1f;
		this._volleyBullets = EnemyW5StarchildPolyp._SHOTS_PER_VOLLY;
		ModsAttackInfo modsAttackInfo = new ModsAttackInfo(1, 1f, 1f, 0, 1, 1f, 1f, 1f, false);
		modsAttackInfo.bulletsPerShot = 1;
		modsAttackInfo.shotsPerVolley = 1;
		modsAttackInfo.fireRate = 0f;
		this._setEyeState(EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.OPEN);
		// _state already defaults to IDLE, so this also returns early and leaves _moveWait at 0;
		// the first idle update therefore picks a wander target at once.
		this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE);
	}

	public override void dispose()
	{
		this._moveTarget = null;
		base.dispose();
	}

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld5StarchildPolyp, pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(this.enemyType(), ANIM.Bestiary_w5_starchild_polyp, 1, 100, true, false, 2f, false);
	}

	private float _getMoveWait()
	{
		return 3f + SolterexCloud.instance.random.random(string.Empty) * 3f;
	}

	private void _setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE pState)
	{
		if (this._state == pState)
		{
			return;
		}
		switch (pState)
		{
		case EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE:
			this._onDeaggro();
			this._targetable = true;
			this.animate(ANIM.EnemyWorld5StarchildPolyp_idle);
			this._moveWait = this._getMoveWait();
			this._velocity.to(0f, 0f, 0f);
			break;
		case EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.FOLLOW:
			this._onAggro();
			this._activeOffscreen = true;
			this.animate(ANIM.EnemyWorld5StarchildPolyp_idle);
			break;
		case EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.DEAD:
			this._onDeaggro();
			this._targetable = false;
			this.animate(ANIM.EnemyWorld5StarchildPolyp_die);
			break;
		}
		this._state = pState;
	}

	private void _setEyeState(EnemyW5StarchildPolyp.STARCHILD_EYE_STATE pState)
	{
		if (this._eyeState == pState)
		{
			return;
		}
		switch (pState)
		{
		case EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.BLINK:
			this.animate(ANIM.EnemyWorld5StarchildPolyp_blink);
			break;
		case EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.OPEN:
			// The number of animation events before the next blink is drawn from 2 up to 5. When
			// desecration is above 1, the upper bound drops to 3, so blinks, and the volleys they
			// unlock, come more often.
			this._blinkDelay = SolterexCloud.instance.random.getRandomInt(2, 5 - ((ConstantsPlayer.instance.gameData.desecration <= 1) ? 0 : 2), string.Empty);
			// This clears the 200 second lockout set at the end of a volley.
			this._attackTime = -1f;
			this.animate(ANIM.EnemyWorld5StarchildPolyp_idle);
			break;
		}
		this._eyeState = pState;
	}

	private void _runAttack(float dt)
	{
		if (this._attackTime < 0f)
		{
			this._attackTime = EnemyW5StarchildPolyp._ATTACK_RESET;
			// Three shots per volley, 0.2 seconds apart, the third included; each shot is three
			// bullets at the current player angle minus 2, plus 0 and plus 2 degrees.
			if (--this._volleyBullets < 1)
			{
				// A long lockout rather than a short wait: only the eye reopening, or 200 seconds
				// passing, lets the polyp fire again.
				this._attackTime = 200f;
				this._volleyBullets = EnemyW5StarchildPolyp._SHOTS_PER_VOLLY;
			}
			float ang = -2f;
			for (int i = 0; i < EnemyW5StarchildPolyp._BULLETS_PER_SPOKE; i++)
			{
				this._fireBulletAngle(ConstantsBullet.enemyGreenLarge, this._calcPlayerAngle() + ang + i * EnemyW5StarchildPolyp._SPOKE_SPREAD, -5f * this.scaleX, -12f, TARGET_TYPE.PLAYER, 1f, -1f, null);
			}
		}
	}

	protected override int _collisionWidth()
	{
		return 12;
	}

	protected override float _getInitialHealth()
	{
		return 2f;
	}

	protected override COLLISION[] _collisionArray()
	{
		return TileEntity._COLLISION_FLOAT;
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
		switch (this._state)
		{
		case EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE:
		{
			if (this._quickIsPlayerInRange(EnemyW5StarchildPolyp._INTEREST_RANGE) && this._checkTiledLineOfSight(this._pos.x, this._pos.y, this._player.pos, 0f, 0f))
			{
				this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.FOLLOW);
				break;
			}
			// The wait counts down only while non-negative. The frame it crosses zero picks a
			// target within ±100 units per axis, and it stays negative until rearmed below.
			if (this._moveWait >= 0f)
			{
				this._moveWait -= dt;
				if (this._moveWait < 0f)
				{
					this._moveTarget.to(this._pos.x + SolterexCloud.instance.random.getRandomFloat(-EnemyW5StarchildPolyp._MOVE_RANGE, EnemyW5StarchildPolyp._MOVE_RANGE, string.Empty), this._pos.y + SolterexCloud.instance.random.getRandomFloat(-EnemyW5StarchildPolyp._MOVE_RANGE, EnemyW5StarchildPolyp._MOVE_RANGE, string.Empty), 0f);
				}
			}
			// The range passed is one frame of travel, the modified speed times dt. When the check
			// fails, the polyp halts and, if the wait had expired, starts a fresh one.
			if (this._quickIsPointInRange(this._moveTarget, this._getModifiedSpeed(EnemyW5StarchildPolyp._MOVE_SPEED) * dt))
			{
				this._dumbTrackPoint(dt, this._moveTarget, EnemyW5StarchildPolyp._MOVE_SPEED, 0f);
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
		case EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.FOLLOW:
		{
			float playerRange = this._quickGetPlayerRange();
			if (playerRange > EnemyW5StarchildPolyp._LOSE_INTEREST_RANGE)
			{
				this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE);
			}
			else
			{
				this._facePlayer = true;
				if (playerRange <= EnemyW5StarchildPolyp._ATTACK_RANGE)
				{
					this._runAttack(dt);
				}
				// Within 80 units it stops in place but keeps facing and firing, so it hovers at
				// that distance instead of closing in.
				if (playerRange > EnemyW5StarchildPolyp._CLOSE_RANGE)
				{
					this._dumbTrackPlayer(dt, EnemyW5StarchildPolyp._MOVE_SPEED, 0f);
				}
				else
				{
					this._velocity.to(0f, 0f, 0f);
				}
			}
			break;
		}
		}
	}

	protected override void _onFlee()
	{
		this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE);
		base._onFlee();
	}

	protected override void _onDeath()
	{
		this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		this._setState(EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.IDLE);
		base._onRes();
	}

	protected override void _onAnimationEvent()
	{
		// An animation event while DEAD flags deletion. Otherwise each event while open counts
		// _blinkDelay down, and an event during a blink reopens the eye.
		if (this._state != EnemyW5StarchildPolyp.STARCHILD_POLYP_STATE.DEAD)
		{
			EnemyW5StarchildPolyp.STARCHILD_EYE_STATE eyeState = this._eyeState;
			if (eyeState != EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.BLINK)
			{
				if (eyeState == EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.OPEN)
				{
					this._blinkDelay--;
					if (this._blinkDelay == 0)
					{
						this._setEyeState(EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.BLINK);
					}
				}
			}
			else
			{
				this._setEyeState(EnemyW5StarchildPolyp.STARCHILD_EYE_STATE.OPEN);
			}
		}
		else
		{
			this.doDelete = true;
		}
	}

	private enum STARCHILD_EYE_STATE
	{
		OPEN,
		BLINK
	}

	private enum STARCHILD_POLYP_STATE
	{
		IDLE,
		FOLLOW,
		DEAD
	}
}
