/*
 * Drives a unique cultist enemy through IDLE, FOLLOW, ATTACK and DEAD states. It waits until the
 * player is within 250 units and in line of sight, then tracks the player and alternates between
 * rotating bullet bursts and a cooldown. While chasing or attacking, it also summons ordinary
 * swamp cultists around the player on a fixed timer, up to a cap. The desecration level in the
 * player's game data raises the shot count, bullets per burst and summon rate and shortens
 * cooldowns, while difficulty raises health. Every state change goes through _setState, which runs
 * that state's entry actions.
 */
using UnityEngine;


public class EnemyUniqueCultistGuardian : EnemyUniqueBase
{
	private const float _VISION_RANGE = 250f;
	private const float _ATTACK_RANGE = 250f;
	private const float _MOVEMENT_SPEED = 52f;
	
	protected SWAMP_CULT_STATE _state;
	
	protected float _attackReset;
	protected int _attackCount;
		
	private int _countCultistSpawned;
	private float _timerSummonCultist;
	/// <summary>
	/// Seconds between summons: 2.8 minus 0.1 per desecration level, so 2.8 at level 0 and 2.3 at
	/// level 5. It is fixed at construction.
	/// </summary>
	private float _TIMER_SUMMON_CULTIST_FREQ;
	
	public EnemyUniqueCultistGuardian(float pX, float pY) : base(pX, pY)
	{
		_pickRandomFacing();
		
		// A negative reset means an attack is ready, so the first FOLLOW update with the player in
		// range starts attacking at once.
		_attackReset = -1f;
		_attackCount = 0;
		
		_TIMER_SUMMON_CULTIST_FREQ = 2.8f - ConstantsPlayer.instance.gameData.desecration * 0.1f;
		
		// _state already holds IDLE, the enum's first value, so this call returns early without
		// running the IDLE entry actions; the explicit animate below sets the pose instead.
		_setState(SWAMP_CULT_STATE.IDLE);
		
		animate("idle");
		
		_countCultistSpawned = 0;
		
		// The timer only ticks in FOLLOW and ATTACK, so the first summon comes one full interval
		// after the chase begins.
		_timerSummonCultist = _TIMER_SUMMON_CULTIST_FREQ;
		
		refreshModsAttack();
		// With desecration the phase uses a spray component, otherwise an aimed one; both are
		// given _modsAttack, which refreshModsAttack fills in just before.
		if(ConstantsPlayer.instance.gameData.desecration > 0)
		{
			addPhase(1,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPRAY,_modsAttack,ConstantsBullet.enemyGreenLarge)
			);
		}
		else
		{
			addPhase(1,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED,_modsAttack,ConstantsBullet.enemyGreenLarge)
			);
		}
			
	}
	
	public override void refreshModsAttack ()
	{
		base.refreshModsAttack ();
		
		// Desecration trades the two-shot volley for a single shot at twice the fire rate;
		// bulletsPerShot is only overridden in this branch.
		if(ConstantsPlayer.instance.gameData.desecration > 0)
		{
			_modsAttack.fireRate = 2f;
			_modsAttack.shotsPerVolley = 1;
			_modsAttack.bulletsPerShot = 1;
		}
		else
		{
			_modsAttack.fireRate = 1f;
			_modsAttack.shotsPerVolley = 2;
		}
	}
	
	/// <summary>
	/// The incoming asset and sprite are ignored; the asset comes from _cultAnim, which a subclass
	/// can override.
	/// </summary>
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite){
		base._buildAsset(_cultAnim(), pId, SPRITE.NONE);
	}
	
	public override ENEMY_TYPE enemyType(){return ENEMY_TYPE.ENEMY_UNIQUE_CULTIST_GUARDIAN;}

	public override BestiaryData bestiaryData ()
	{
		return new BestiaryData(enemyType(),ANIM.Bestiary_w2_swampcult_unique,1,10,false,false,2f);
	}

	protected virtual ASSET _cultAnim(){return ASSET.EnemyWorld2SwampCultUnique;}
	
	private void _setState(SWAMP_CULT_STATE pState){
		
		// Re-entering the current state does nothing, so entry actions such as reloading the shot
		// count run once per transition.
		if(_state == pState)return;
		
		switch(pState){
		case SWAMP_CULT_STATE.IDLE:
			_onDeaggro();
			_targetable = true;
			animate("idle");
			
			_velocity.to(0f,0f,0f);
			
			break;
		case SWAMP_CULT_STATE.FOLLOW:
			_onAggro();
			_activeOffscreen = true;
			animate("idle");
			break;
		case SWAMP_CULT_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate("dead");
			break;
		case SWAMP_CULT_STATE.ATTACK:
			animate("attack");
			// Loading the shot count and setting the reset to -1 makes the first burst fire on the
			// first ATTACK update.
			_attackCount = _NUM_SHOTS();
			_attackReset = -1f;
			_velocity.to(0f,0f,0f);
			break;
		}
		
		_state = pState;
	}
	
	
	public override string textTitle ()
	{
		return "unique_title_cultist_guardian";
	}
	
	public override string textDesc ()
	{
		return "unique_desc_cultist_guardian";
	}
	
	protected override int _collisionWidth(){return 10;}
	
	protected override float _getInitialHealth()
	{
		// Difficulty 2 gives 200 + 2*35 = 270.
		return 200f + (ConstantsPlayer.instance.gameData.difficulty)*35f;
	}
	
	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 0f;
		}
	}
	
	
	protected virtual int _NUM_SHOTS()
	{
		return 4 + ConstantsPlayer.instance.gameData.desecration;
	}
	
	protected virtual int _NUM_BULLETS()
	{
		return 3 + (ConstantsPlayer.instance.gameData.desecration > 0 ? 1 : 0);
	}
	
	protected virtual float _ATTACK_TIME()
	{
		return 0.15f;	
	}
	
	protected override void _updateEnemy(float dt){
		
		base._updateEnemy(dt);
		
		switch(_state){
		
			case SWAMP_CULT_STATE.IDLE:
				
				if(_quickIsPlayerInRange(_VISION_RANGE) && _checkTiledLineOfSight(_pos.x,_pos.y,_player.pos))
				{
					_setState(SWAMP_CULT_STATE.FOLLOW);
				}
				
				break;
				
			case SWAMP_CULT_STATE.FOLLOW:
				
				float range = _quickGetPlayerRange();
				
				// The player must be strictly closer than 250 to start an attack; at exactly 250
				// the enemy keeps tracking instead. Beyond 250 it neither moves nor cools down,
				// and it stays in FOLLOW.
				if(_attackReset < 0f && range < _VISION_RANGE)
				{
					_setState(SWAMP_CULT_STATE.ATTACK);
				}
				else if(range <= _VISION_RANGE)
				{
					if(_attackReset >= 0f)
					{
						_attackReset -= dt;	
					}
					_dumbTrackPlayer(dt,_MOVEMENT_SPEED);
					
				}
				
				_updateTimerSummonCultist(dt);
				
				break;
				
			case SWAMP_CULT_STATE.ATTACK:
				
				if(_attackCount <= 0)
				{
					// After the last burst the cooldown is 2 seconds minus 0.15 per desecration
					// level, e.g. 1.4 at level 4. The rest of this case still runs this frame, so
					// the cooldown starts ticking immediately.
					_attackReset = 2f - ConstantsPlayer.instance.gameData.desecration*0.15f;
					_setState(SWAMP_CULT_STATE.FOLLOW);
				}
				
				_attackReset -= dt;
				if(_attackReset < 0f)
				{
					_doAttack();
				}
				
				_updateTimerSummonCultist(dt);
				
				break;
		
		}
		
	}
	
	
	protected virtual void _doAttack()
	{
		_attackCount --;
		
		// Integer division: 3 bullets are 120 degrees apart, 4 are 90.
		float burstAngle = 360/_NUM_BULLETS();
		
		// _attackCount is already decremented and below _NUM_SHOTS, so the offset drops 10 degrees
		// each burst. At desecration 0, count 3 gives 30, placing bullets at 150, 270 and 390
		// degrees; the next burst starts from 20.
		float baseAngle = 10*(_attackCount % _NUM_SHOTS());
		
		for(int i = 0; i < _NUM_BULLETS(); i++)
		{
			baseAngle += burstAngle;
			
			_fireBulletAngle(ConstantsBullet.enemyGreenLarge,baseAngle,12f*scaleX,-29f);	
		}
		
		// Bursts within one attack are spaced by this delay, 0.15 seconds here.
		_attackReset = _ATTACK_TIME();
		
	}
	
	
	private void _updateTimerSummonCultist(float dt)
	{
		_timerSummonCultist -= dt;
		
		if(_timerSummonCultist < 0f)
		{
			_timerSummonCultist = _TIMER_SUMMON_CULTIST_FREQ;
			_spawnCultist();
			
		}
	}
	
	private void _spawnCultist()
	{
		// The check comes before the increment, so at most 21 cultists are summoned over this
		// instance's life.
		if(_countCultistSpawned > 20)return;
		
		_countCultistSpawned++;
		
		_workPoint.to(SolterexCloud.instance.random.getRandomFloat(-150,150),SolterexCloud.instance.random.getRandomFloat(-170,170),0);
		
		// Each axis is pushed to at least 30 units from the player, so summons keep some distance;
		// an offset of exactly 0 goes to +30.
		if(Mathf.Abs(_workPoint.x) < 30f)
		{
			_workPoint.x = 30*(_workPoint.x < 0f ? -1 : 1);
		}
		
		if(Mathf.Abs(_workPoint.y) < 30f)
		{
			_workPoint.y = 30*(_workPoint.y < 0f ? -1 : 1);
		}
		
		_workPoint.addPoint(_player.pos);
		
		ConstantsEvent.instance.spawnEnemySafe(ENEMY_TYPE.ENEMY_W2_SWAMP_CULT,_workPoint.x,_workPoint.y,PARTICLE_TYPE.WARP_GREEN_IN,false);
		
	}
	
	
	protected override void _onFlee ()
	{
		_setState(SWAMP_CULT_STATE.IDLE);
		base._onFlee ();
	}
	
	protected override void _onDeath ()
	{
		_setState(SWAMP_CULT_STATE.DEAD);
		base._onDeath ();
	}
	
	protected override void _onRes ()
	{
		_setState(SWAMP_CULT_STATE.IDLE);
		base._onRes ();
	}
	
	protected enum SWAMP_CULT_STATE{
		IDLE,FOLLOW,ATTACK,DEAD
	}

}
