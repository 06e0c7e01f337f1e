/// <summary>
/// A ranged enemy that stays idle until the player is within 150 units and in line of sight, then
/// follows until within 100 and fires rings of bullets. If the player comes within 125 during an
/// attack, it backs away for up to 2 seconds. After that it attacks again and no longer flees until
/// it returns to IDLE. On death it spawns a ring of spiders.
/// </summary>
public class EnemyW3Drider : EnemyBase
{
	#region CONSTANTS

	private const float _INTEREST_RANGE = 150f;
	private const float _FLEE_RANGE = 102;
	private const float _ATTACK_RANGE = 100;
	private const float _CLOSE_RANGE = 125;
	private const float _ATTACK_RESET = 0.3f;
	private const float _MAX_FLEE = 2;

	private const float _MOVEMENT_SPEED = 75f;
	
	private enum DRIDER_STATE
	{
		IDLE,
		FOLLOW,
		FLEE,
		ATTACK,
		DEAD
	}

	#endregion

	#region PUBLIC METHODS

	public EnemyW3Drider(float pX, float pY) : base(pX, pY)
	{
		_pickRandomFacing();

		_attackCount = 0;
		_attackTime = -1;

		_ignoreFlee = false;
		// 4 bullets per ring plus one per desecration level.
		_NUM_BULLETS = 4 + ConstantsPlayer.instance.gameData.desecration;

        _setState(DRIDER_STATE.IDLE);
	}

	public override ENEMY_TYPE enemyType() {return ENEMY_TYPE.ENEMY_W3_DRIDER;}
	protected override int _lootTier {get{return 1;}}

	public override BestiaryData bestiaryData()
	{
		return new BestiaryData(enemyType(), ANIM.Bestiary_w3_drider, 1, 25, true);
	}

	#endregion

	#region OVERRIDE METHODS

	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite) {base._buildAsset(ASSET.EnemyWorld3Drider, pId, SPRITE.NONE);}

	#endregion

	#region PRIVATE METHODS

	private void _setState(DRIDER_STATE pState)
	{
		if (_state == pState) {return;}

		switch (pState)
		{
			case DRIDER_STATE.IDLE:
				_onDeaggro();
				_ignoreFlee = false;
				_targetable = true;
				animate("idle");
				_velocity.to(0f, 0f, 0f);
				break;
			case DRIDER_STATE.FOLLOW:
				_onAggro();
				_activeOffscreen = true;
				animate("idle");
				break;
			case DRIDER_STATE.FLEE:
				_fleeTime = _MAX_FLEE;
				animate("idle");
				break;
			case DRIDER_STATE.DEAD:
				_onDeaggro();
				_personalDeath();
				_targetable = false;
				animate("dead");
				break;
			case DRIDER_STATE.ATTACK:
				animate("attack");
				// With a count of 2 and time -1, rings fire at once and again after 0.3 seconds;
				// on the third expiry the drider goes IDLE.
				_attackCount = 2;
				_attackTime = -1f;
				_velocity.to(0f, 0f, 0f);
				break;
		}
		_state = pState;
	}

	protected override int _collisionWidth() {return 12;}
	protected override float _getInitialHealth() {return 8;}
	protected override float _desecrationHealthMultiplier {get{return 5;}}
	protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);

		// Counts down only while non-negative. Any negative value means the next attack is ready.
		if (_attackTime >= 0) {_attackTime -= dt;}

		switch (_state)
		{
			case DRIDER_STATE.IDLE:
				if (_quickIsPlayerInRange(_INTEREST_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0, 0))
				{
					_setState(DRIDER_STATE.FOLLOW);
				}
				break;

			case DRIDER_STATE.FOLLOW:
				if (_quickIsPlayerInRange(_ATTACK_RANGE) && _checkTiledLineOfSight(_pos.x, _pos.y, _player.pos, 0, 0))
				{
					if (_attackTime < 0) {_setState(DRIDER_STATE.ATTACK);}
					else{_velocity.to(0, 0, 0);}
				}
				else
				{
					_dumbTrackPlayer(dt, _MOVEMENT_SPEED);
				}
				break;

			case DRIDER_STATE.ATTACK:
				_facePlayer = true;
				
				_runAttack(dt);
				float playerRange = _quickGetPlayerRange();
				// FLEE only moves while the player is within 102. A player between 102 and 125
				// sends it straight to IDLE instead.
				if (!_ignoreFlee && playerRange <= _CLOSE_RANGE) {_setState(DRIDER_STATE.FLEE);}
				else if (playerRange > _INTEREST_RANGE) {_setState(DRIDER_STATE.IDLE);}
				break;

			case DRIDER_STATE.FLEE:
				if (_quickIsPlayerInRange(_FLEE_RANGE))
				{
					_dumbTrackPlayer(dt, _MOVEMENT_SPEED, 180);
				    _fleeTime -= dt;
				    // After fleeing for 2 seconds it attacks and ignores closeness until IDLE
				    // clears _ignoreFlee.
				    if (_fleeTime < 0) {_ignoreFlee = true; _setState(DRIDER_STATE.ATTACK);}
				}
				else
				{
					_setState(DRIDER_STATE.IDLE);
				}
				break;
		}
	}

	private void _runAttack(float dt)
	{
		if (_attackTime < 0)
		{
			_attackTime = _ATTACK_RESET;

			float angle = 0;
			if (_attackCount-- <= 0)
			{
				// A 1 second rest before FOLLOW may attack again.
				_attackTime = 1;
				_setState(DRIDER_STATE.IDLE);
			}
			else
			{
				// Integer division. For 4 bullets the spread is 90, firing at 90, 180, 270 and
				// 360. For 7 bullets it is 51, so the ring covers 357°.
				float spread = 360 / _NUM_BULLETS;
				for (int i = 0; i < _NUM_BULLETS; i++)
				{
					angle += spread;
					_fireBulletAngle(ConstantsBullet.enemyGreenLarge, angle, 0, -26, TARGET_TYPE.PLAYER);
				}
			}
		}
	}

	protected override void _onFlee()
	{
		_setState(DRIDER_STATE.IDLE);
		base._onFlee();
	}

    protected void _personalDeath()
    {
        // Runs on DEAD entry.
        ConstantsEvent e = ConstantsEvent.instance;

        int numParticles = SolterexCloud.instance.random.getRandomInt(3, 8);
        e.spawnParticle(_pos, PARTICLE_TYPE.BLOOD_SPLAT, float.NegativeInfinity, numParticles, 0, 0,0,6);

        // Above desecration 2 it always spawns 6 spiders; otherwise the count comes from
        // getRandomInt(3, 4).
        int numSpiders = ConstantsPlayer.instance.gameData.desecration > 2 ? 6 : SolterexCloud.instance.random.getRandomInt(3,4);

        WMPoint workPoint = new WMPoint(0, 0, 0);
        workPoint.to(10, 0, 0);
		SolterexCloud.instance.sound.playClip(SOUND.DS_SFX_EnemySpiderHatch, 0.25f, true);
        for (int i=0; i < numSpiders;i++)
        {
            // Places each spider 10 units out at an integer-divided angle step: 60° for 6 spiders,
            // 120° for 3.
            workPoint.rotateTo((360 / numSpiders) * i);
            ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_W3_SPIDER, _pos.x + workPoint.x, _pos.y + workPoint.y, PARTICLE_TYPE.BLOOD_SPLAT);
        }
        workPoint = null;
    }

	protected override void _onDeath()
	{
		_setState(DRIDER_STATE.DEAD);
		base._onDeath();
	}

	protected override void _onRes()
	{
		_setState(DRIDER_STATE.IDLE);
		base._onRes();
	}

	#endregion

	#region PRIVATE INSTANCE VARIABLES

	private DRIDER_STATE _state;

	private float _attackTime;
	private int _attackCount;

	private float _fleeTime;
	private bool _ignoreFlee;
	private int _NUM_BULLETS;

	#endregion
}
