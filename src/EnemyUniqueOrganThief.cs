/*
 * Runs a boss-registered enemy through IDLE, FOLLOW, ATTACK and DEAD states. It wakes on seeing
 * the player within 250 units, walks toward them, and fires three rotating three-bullet bursts
 * once within 100 units. It drops back to IDLE when the player gets beyond 250 units and after
 * each attack sequence, and none of its values scale with desecration. It has 5 health and no
 * bestiary entry, and it cannot flee or be resurrected.
 */
using UnityEngine;


public class EnemyUniqueOrganThief : EnemyBossBase
{
	private const float _VISION_RANGE = 250f;
	private const float _ATTACK_RANGE = 100f;
	private const float _MOVE_SPEED = 37f;
	
	
	protected ORGAN_THIEF_STATE _state;
	
	protected float _attackReset;
	protected int _attackCount;
	
	public EnemyUniqueOrganThief(float pX, float pY) : base(pX, pY)
	{
		_pickRandomFacing();
		
		_attackReset = -1f;
		_attackCount = 0;
		
		// _state already holds IDLE, so this returns at once; animate below sets the idle pose.
		_setState(ORGAN_THIEF_STATE.IDLE);
		
		animate("idle");
		
	}
	
	public override ENEMY_TYPE enemyType(){return ENEMY_TYPE.ENEMY_UNIQUE_ORGAN_THIEF;}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite){
		base._buildAsset(_cultAnim(), pId, SPRITE.NONE);
	}

	public override BestiaryData bestiaryData ()
	{
		return null;
	}

	protected virtual ASSET _cultAnim(){return ASSET.EnemyWorld2SwampCult;}
	
	private void _setState(ORGAN_THIEF_STATE pState){
		
		// Re-entering the current state does nothing, so entry actions run only on a real
		// transition.
		if(_state == pState)return;
		
		switch(pState){
		case ORGAN_THIEF_STATE.IDLE:
			_onDeaggro();
			_targetable = true;
			animate("idle");
			
			_velocity.to(0f,0f,0f);
			
			break;
		case ORGAN_THIEF_STATE.FOLLOW:
			_onAggro();
			_activeOffscreen = true;
			animate("idle");
			break;
		case ORGAN_THIEF_STATE.DEAD:
			_onDeaggro();
			_targetable = false;
			animate("dead");
			break;
		case ORGAN_THIEF_STATE.ATTACK:
			animate("attack");
			_attackCount = _NUM_SHOTS();
			_attackReset = -1f;
			_velocity.to(0f,0f,0f);
			break;
		}
		
		_state = pState;
	}
	
	protected override int _collisionWidth(){return 10;}
	
	protected override float _getInitialHealth()
	{
		return 5f;
	}
	
	
	protected virtual int _NUM_SHOTS()
	{
		return 3;
	}
	
	protected virtual int _NUM_BULLETS()
	{
		return 3;
	}
	
	protected override bool _allowRes ()
	{
		return false;
	}
	
	
	protected override bool _allowFlee ()
	{
		return false;
	}
	
	
	protected override void _onDamage (float pAmt = 0)
	{
		ConstantsEvent.instance.registerBoss(this,false,32f);	
	}
	
	
	protected override void _onAggro ()
	{
		// The boss is registered on the first aggro only through this path, but _onDamage
		// registers it again on every hit.
		if(!_flagAggro)ConstantsEvent.instance.registerBoss(this,false,32f);
		
		base._onAggro ();
	}
	
	protected override DROP_TABLE _dropTable()
	{
		return DROP_TABLE.ELITE_NO_CUSTOM_DROP;	
	}
	
	public override string textTitle ()
	{
		return "unique_title_organ_thief";
	}
	
	public override string textDesc ()
	{
		return "unique_desc_organ_thief";
	}
	
	protected override void _updateEnemy(float dt){
		
		base._updateEnemy(dt);
		
		switch(_state){
		
			case ORGAN_THIEF_STATE.IDLE:
				
				if(_quickIsPlayerInRange(_VISION_RANGE) && _checkTiledLineOfSight(_pos.x,_pos.y,_player.pos))
				{
					_setState(ORGAN_THIEF_STATE.FOLLOW);
				}
				
				break;
				
			case ORGAN_THIEF_STATE.FOLLOW:
				
				float range = _quickGetPlayerRange();
				
				if(range <= _VISION_RANGE)
				{
					// An attack needs both a ready reset, meaning a negative value, and the player
					// within 100 units; otherwise it keeps closing in at speed 37 while the
					// cooldown ticks.
					if(_attackReset < 0f && range <= _ATTACK_RANGE)
					{
						_setState(ORGAN_THIEF_STATE.ATTACK);
					}
					else
					{
						if(_attackReset >= 0f)
						{
							_attackReset -= dt;	
						}
						_dumbTrackPlayer(dt,_MOVE_SPEED);
					}
				}
				else
				{
					_setState(ORGAN_THIEF_STATE.IDLE);
				}
				
				break;
				
			case ORGAN_THIEF_STATE.ATTACK:
				
				if(_attackCount <= 0)
				{
					// After the three bursts it waits 2 seconds, but that cooldown only ticks in
					// FOLLOW. Returning to IDLE deaggroes, and the next sighting re-enters FOLLOW.
					_attackReset = 2f;
					_setState(ORGAN_THIEF_STATE.IDLE);
				}
				
				_attackReset -= dt;
				if(_attackReset < 0f)
				{
					_doAttack();
				}
				
				break;
		
		}
		
	}
	
	
	private void _doAttack()
	{
		_attackCount --;
		
		float burstAngle = 360/_NUM_BULLETS();
		
		// With 3 shots and 3 bullets, count 2 gives a 20-degree offset, placing bullets at 140,
		// 260 and 380 degrees; the next bursts start from 10, then 0.
		float baseAngle = 10*(_attackCount % _NUM_SHOTS());
		
		for(int i = 0; i < _NUM_BULLETS(); i++)
		{
			baseAngle += burstAngle;
			
			_fireBulletAngle(ConstantsBullet.enemyGreenBlack,baseAngle,12f*scaleX,-29f);	
		}
		
		// Bursts are 0.2 seconds apart.
		_attackReset = 0.2f;
		
	}
	
	
	protected override void _onFlee ()
	{
		_setState(ORGAN_THIEF_STATE.IDLE);
		base._onFlee ();
	}
	
	protected override void _onDeath ()
	{
		_setState(ORGAN_THIEF_STATE.DEAD);
		base._onDeath ();
	}
	
	protected override void _onRes ()
	{
		_setState(ORGAN_THIEF_STATE.IDLE);
		base._onRes ();
	}
	
	
	protected enum ORGAN_THIEF_STATE{
		IDLE,FOLLOW,ATTACK,DEAD
	}

}
