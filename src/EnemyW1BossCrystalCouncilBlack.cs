/// <summary>
/// Drives the council minion whose enemy type _summonCouncil adds above desecration 1. It shares
/// the IDLE, WARMUP, FOLLOW and DEAD cycle of the other minions but never moves. Once the player is
/// within 9000 units, it warms up for one second and then aggroes. FOLLOW has no per-frame work
/// here, so its firing comes from the tracer phase added in the constructor.
/// </summary>
public class EnemyW1BossCrystalCouncilBlack : EnemyBase
{
	protected const float	_AGGRO_RANGE		= 9000;
	protected const float	_ATTACK_RESET       = 0.3f;
	protected const float _TRAVEL_RANGE = 180f;

    protected _ENEMY_STATE _state;
	
	protected float _attackTimer;
	protected float _timerWarmup;
	
	protected WMPoint _dest;

	protected WMPoint _originPos;

	protected int _pathStage;

	protected float _angleBase;
	
	public EnemyW1BossCrystalCouncilBlack(float pX, float pY) : base(pX, pY)
	{
		_pathStage = 0;
		_angleBase = _startingAngle;
        _pickRandomFacing();
		
		_dest			= new WMPoint(0, 0, 0);
		
		_setState(_ENEMY_STATE.IDLE);

		_originPos = _pos.copy();

        refreshModsAttack();

        // Adds a tracer component attack firing enemyGreenVeryFast bullets; refreshModsAttack runs
        // first, so _modsAttack carries fire rate 3, three shots per volley and one bullet per
        // shot.
        addPhase(1, PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT, new ComponentAttackInfo[]
        {
            new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_TRACER, _modsAttack, ConstantsBullet.enemyGreenVeryFast)
        });
	}
	
	protected override bool _allowRes() { return false; }
	protected override bool _allowFlee() { return false; }
	protected override bool _allowKnockback() { return false; }
	
    public override void refreshModsAttack()
	{
		base.refreshModsAttack();
		
		_modsAttack.fireRate = 3;
		_modsAttack.shotsPerVolley = 3;
		_modsAttack.bulletsPerShot = 1;
	}

    public override void dispose()
    {
        base.dispose();
        
        _dest = null;
		_originPos = null;
    }
	
	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_BLACK;
	}

	/// <summary>
	/// Kills of this minion are counted under the purple minion's type.
	/// </summary>
	protected override ENEMY_TYPE _killToCount() { return ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL_PURPLE; }
	
	public override BestiaryData bestiaryData()
	{
		return null;
	}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.EnemyWorld1SkeletonCrystal, string.Empty, SPRITE.NONE);
	}
	
	protected override bool _allowLeaveCorpse() { return true; }
	/// <summary>
	/// Fixed 280 health, whereas the base minion's health depends on desecration.
	/// </summary>
	protected override float _getInitialHealth() { return 280; }


	protected override float _desecrationHealthMultiplier { get { return 0; } }

	protected virtual float _startingAngle { get { return 0; } }

    protected virtual void _setState(_ENEMY_STATE pState)
	{
		_state = pState;
		switch (_state)
		{
			case _ENEMY_STATE.IDLE:
				_onDeaggro();
				_targetable = true;
				break;
				
			case _ENEMY_STATE.WARMUP:
				_timerWarmup = 1f;
				break;
				
			// Unlike the base minion, FOLLOW only aggroes and sets no path.
			case _ENEMY_STATE.FOLLOW:
				_onAggro();
				break;
				
			case _ENEMY_STATE.DEAD:
				// The death laugh plays at pitch 0.8, below the base minion's default of 1.
				SolterexCloud.instance.sound.playClip(SOUND.deathstate_VO_boss_crystalskeletons_minis_laugh, 1, true, false, false, 0.8f);
				
				_targetable = false;
				_onDeaggro();
				animate("dead");
				break;
		}
	}


    protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		
		switch(_state)
		{
			// IDLE waits for the player to come within range, WARMUP counts down 1 s, and FOLLOW
			// does nothing per frame.
			case _ENEMY_STATE.IDLE:
				if(_quickIsPlayerInRange(_AGGRO_RANGE))
				{
					_setState(_ENEMY_STATE.WARMUP);
				}
				break;
				
			case _ENEMY_STATE.WARMUP:
				_timerWarmup -= dt;
				if(_timerWarmup < 0)
				{
					_setState(_ENEMY_STATE.FOLLOW);
				}
				break;
				
			case _ENEMY_STATE.FOLLOW:
                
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
	
	protected enum _ENEMY_STATE
	{
		IDLE, WARMUP, FOLLOW, DEAD
	}
}
