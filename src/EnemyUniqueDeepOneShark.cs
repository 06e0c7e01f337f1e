/*
 * Specialises the deep one enemy into a unique shark that registers as a boss when hit or first
 * aggroed and cannot flee or be resurrected. It layers a periodic 18-bullet ring over its regular
 * shots on each attack. The ring timer is drained by the attack interval rather than by frame
 * time, so the ring recurs every few attacks.
 */
using UnityEngine;


public class EnemyUniqueDeepOneShark : EnemyW2DeepOne
{
	private float _timerCircle;
	private float _TIMER_CIRCLE_RESET;
	
	public EnemyUniqueDeepOneShark(float pX, float pY) : base(pX,pY)
	{
		_ATTACK_RANGE = 250f;
		
		_MOVEMENT_SPEED = 40f;	
		
		_TIMER_CIRCLE_RESET = 2.73f - ConstantsPlayer.instance.gameData.desecration * 0.1f;
		
		// The attack interval is half the ring period, or a third from desecration 2, so the ring
		// comes about every second or third attack; at level 0 the interval is 2.73 / 2 = 1.365.
		_ATTACK_RESET_BASE = _TIMER_CIRCLE_RESET / ((ConstantsPlayer.instance.gameData.desecration >= 2 ? 3f : 2f));
		
		// Starting just above zero makes the very first attack fire a ring.
		_timerCircle = 0.1f;

	}
	
	public override ENEMY_TYPE enemyType(){return ENEMY_TYPE.ENEMY_UNIQUE_DEEP_ONE_SHARK;}
	
	protected override void _buildAsset(ASSET pAsset, string pId, SPRITE pSprite){
		
		base._buildAsset(ASSET.EnemyWorld5DeepOneSharkUnique, pId, SPRITE.NONE);
		
	}

	public override BestiaryData bestiaryData ()
	{
		return new BestiaryData(enemyType(),ANIM.Bestiary_w5_unique_deep_one_shark,1,5,false,false,2f);
	}

	protected override DROP_TABLE _dropTable()
	{
		return DROP_TABLE.ELITE_UNIQUE_DEEP_ONE;	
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
		if(!_flagAggro)ConstantsEvent.instance.registerBoss(this,false,32f);
		
		base._onAggro ();
	}
	
	protected override int _collisionWidth(){return 24;}
	
	public override string textTitle ()
	{
		return "unique_title_deep_one_shark";
	}
	
	public override string textDesc ()
	{
		return "unique_desc_deep_one_shark";
	}
	
	protected override float _getInitialHealth(){return 185;}
	
	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 20f;
		}
	}
	
	protected override void _doAttack()
	{
		_timerCircle -= _ATTACK_RESET_BASE;
		
		if(_timerCircle <= 0f)
		{
			_timerCircle = _TIMER_CIRCLE_RESET;
			
			int bullets = 18;
			
			// 360 / 18 gives 20 degrees apart, covering 20 through 360.
			float burstAngle = 360/bullets;
			float baseAngle = 0f;
			
			for(int i = 0 ; i < bullets; i ++)
			{
				baseAngle += burstAngle;
				_fireBulletAngle(ConstantsBullet.bubbleHugeNoSpawn,baseAngle,-7f*scaleX,-16f);
			}
			
		}
		
		// Desecration 1 fires one aimed shot; other levels fire a three-bullet spread, with large
		// bullets from level 3.
		if(ConstantsPlayer.instance.gameData.desecration == 1)
		{
			_fireBulletAtTarget(ConstantsBullet.enemyGreenSlowLong,_player,-7f*scaleX,-16f);	
		}
		else
		{
			_doFireLazySpread(3,ConstantsPlayer.instance.gameData.desecration >= 3 ? ConstantsBullet.enemyGreenLarge : ConstantsBullet.enemyGreenSlowLong);	
		}
		
	}
}
