/// <summary>
/// Drives a council minion that, once the player is within range, waits one second and then walks a
/// repeating four-point loop around its spawn point until it dies. _setState runs entry actions,
/// while _updateEnemy moves IDLE to WARMUP to FOLLOW. In FOLLOW, _runPath tracks _dest and calls
/// _nextPath whenever _dumbTrackPoint returns true. Subclasses can override _startingAngle to
/// rotate the loop and _deathPitch to change the death laugh.
/// </summary>
public class EnemyW1BossCrystalCouncilBase : EnemyBase
{
	protected const float	_AGGRO_RANGE		= 9000;
	protected const float	_MOVE_SPEED		    = 50;
	protected const float	_ATTACK_RESET	    = 0.3f;
	protected const float _TRAVEL_RANGE         = 180f;

    protected _ENEMY_STATE _state;
	
	protected float _attackTimer;
	protected float _timerWarmup;
	
	protected WMPoint _dest;

	/// <summary>
	/// Spawn position copied once in the constructor; every path point is placed relative to it.
	/// </summary>
	protected WMPoint _originPos;

	/// <summary>
	/// Index 0–3 of the current loop point; reaching 4 wraps it to 0.
	/// </summary>
	protected int _pathStage;

	protected float _angleBase;
	
	public EnemyW1BossCrystalCouncilBase(float pX, float pY) : base(pX, pY)
	{
		_pathStage = 0;
		_angleBase = _startingAngle;
        _pickRandomFacing();
		
		_dest			= new WMPoint(0, 0, 0);
		
		_setState(_ENEMY_STATE.IDLE);

		_originPos = _pos.copy();

        refreshModsAttack();
	}
	
    public override void dispose()
    {
        base.dispose();

        _dest = null;
		_originPos = null;
    }
	
	protected override bool _allowRes() { return false; }
	protected override bool _allowFlee() { return false; }
	protected override bool _allowKnockback() { return false; }
	
	public override ENEMY_TYPE enemyType()
	{
		return ENEMY_TYPE.NONE;
	}
	
	public override BestiaryData bestiaryData()
	{
		return null;
	}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite)
	{
		base._buildAsset(ASSET.NONE, string.Empty, SPRITE.NONE);
	}
	
	protected override bool _allowLeaveCorpse() { return true; }
	/// <summary>
	/// 160 health, or 280 when desecration is above 0.
	/// </summary>
	protected override float _getInitialHealth() { return 160 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 120 : 0); }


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
				
			case _ENEMY_STATE.FOLLOW:
				_onAggro();
				// Passing false sets the stage-0 destination without advancing, so the first
				// target is the stage-0 point.
				_nextPath(false);
				break;
				
			case _ENEMY_STATE.DEAD:
				WMSound sound = SolterexCloud.instance.sound;
				float pitch = _deathPitch();
				// The pitch comes from _deathPitch, so subclasses can vary the shared laugh.
				sound.playClip(SOUND.deathstate_VO_boss_crystalskeletons_minis_laugh, 1, true, false, false, pitch);
				
				_targetable = false;
				_onDeaggro();
				animate("dead");
				break;
		}
	}

	protected void _runPath(float dt)
	{
		if(_dumbTrackPoint(dt, _dest, _MOVE_SPEED, 0))
		{
			_nextPath();
		}
	}

	/// <summary>
	/// Places _dest 90, 45, 180 and 144 units from _originPos for stages 0–3, with rotations
	/// _angleBase, +90, +180 and +225. After stage 3 the stage wraps and _angleBase turns 90, so
	/// successive laps rotate by a quarter.
	/// </summary>
	protected void _nextPath(bool pDoIncrement = true)
	{
		if(pDoIncrement) { _pathStage++; }

		if(_pathStage == 4)
		{
			_angleBase += 90;
			_pathStage = 0;
		}

		if(_pathStage == 0)
		{
			_workPoint.to(0, 90, 0);
			_workPoint.rotateTo(_angleBase);
			_workPoint.addPoint(_originPos);
			_dest.to(_workPoint.x, _workPoint.y, 0f);
		}
		else if(_pathStage == 1)
		{
			_workPoint.to(45, 0, 0);
			_workPoint.rotateTo(_angleBase + 90);
			_workPoint.addPoint(_originPos);
			_dest.to(_workPoint.x, _workPoint.y, 0f);
		}
		else if(_pathStage == 2)
		{
			_workPoint.to(0, _TRAVEL_RANGE, 0);
			// The angle offset of 180 puts this point opposite _angleBase.
			_workPoint.rotateTo(_angleBase + 180f);
			_workPoint.addPoint(_originPos);
			_dest.to(_workPoint.x, _workPoint.y, 0f);
		}
		else if(_pathStage == 3)
		{
			_workPoint.to(144, 0, 0);
			_workPoint.rotateTo(_angleBase + 225);
			_workPoint.addPoint(_originPos);
			_dest.to(_workPoint.x, _workPoint.y, 0f);
		}
	}

	protected virtual float _deathPitch () {
		return 1 ;
	}

    protected override void _updateEnemy(float dt)
	{
		base._updateEnemy(dt);
		
		switch(_state)
		{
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
				_runPath(dt);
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
