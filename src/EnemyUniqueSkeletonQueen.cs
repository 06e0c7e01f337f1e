/*
 * Turns the skeleton enemy into a unique queen boss with two attack phases, the second starting at
 * half health. A ring of skeleton escorts is summoned on her first aggro and again when that phase
 * begins. Desecration adds escorts, swaps in large bullets and an aimed attack in phase one, and
 * from the second summon on replaces one random escort mage with a melee skeleton. Her death sets
 * a game-data flag.
 */
using UnityEngine;


public class EnemyUniqueSkeletonQueen : EnemyW1Skeleton
{	
	/// <summary>
	/// True until the first escort summon, which never includes a melee swap.
	/// </summary>
	private bool flagFirstSpawn;
	
	public EnemyUniqueSkeletonQueen(float pX, float pY) : base(pX,pY)
	{
		flagFirstSpawn = true;
		_activeOffscreen = true;
		
		refreshModsAttack();
		
		// Without desecration, phase one is a short-bullet spread only and phase two adds an aimed
		// large-bullet attack; with desecration, both phases use both components with large
		// bullets.
		if(ConstantsPlayer.instance.gameData.desecration > 0)
		{
			addPhase(1,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD,_modsAttack,ConstantsBullet.enemyGreenLarge),
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED,_modsAttack,ConstantsBullet.enemyGreenLarge)
			);
			addPhase(2,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD,_modsAttack,ConstantsBullet.enemyGreenLarge),
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED,_modsAttack,ConstantsBullet.enemyGreenLarge)
			);
		}
		else
		{
			addPhase(1,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_DEFAULT,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD,_modsAttack,ConstantsBullet.enemyGreenShort)
			);
			addPhase(2,PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF,
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_SPREAD,_modsAttack,ConstantsBullet.enemyGreenShort),
				new ComponentAttackInfo(COMPONENTS_ATTACK.COMP_ATTACK_AIMED,_modsAttack,ConstantsBullet.enemyGreenLarge)
			);
		}
	}
	
	
	public override ENEMY_TYPE enemyType(){return ENEMY_TYPE.ENEMY_UNIQUE_SKELETON_QUEEN;}

	public override BestiaryData bestiaryData ()
	{
		return new BestiaryData(enemyType(),ANIM.Bestiary_w1_skeleton_queen,1,2,false,false,2f);
	}
	
	protected override float _VISION_RANGE {
		get {
			return 180f;	
		}
	}
	
	protected override int _collisionWidth(){return 10;}
	
	protected override ASSET _baseSkeleton ()
	{
		return ASSET.EnemyWorld1SkeletonQueen;
	}
	
	protected override float _getAttackRange ()
	{
		return 8f;
	}
	
	protected override float _getInitialHealth()
	{
		return 210;	
	}
	
	protected override float _desecrationHealthMultiplier
	{
		get
		{
			return 25f;
		}
	}
	
	protected override bool _isUnique()
	{
		return true;	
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
		// When _flagAggro is not yet set, this registers the boss and summons the first escort
		// ring before the base handler runs.
		if(!_flagAggro)
		{
			ConstantsEvent.instance.registerBoss(this,false,32f);
			_spawnEntourage();
		}
		
		base._onAggro ();
	}
	
	protected override DROP_TABLE _dropTable()
	{
		return DROP_TABLE.ELITE_QUEEN_UMVORAX;	
	}
	
	public override string textTitle ()
	{
		return "unique_title_skeletonqueen";
	}
	
	public override string textDesc ()
	{
		return "unique_desc_skeletonqueen";
	}
	
	protected int _ENTOURAGE_COUNT{
		get{
			return 4 + ConstantsPlayer.instance.gameData.desecration;		
		}
	}
	
	protected override void _onDeath ()
	{
		// The flag is set only after the base death handling has run.
		base._onDeath ();
		ConstantsPlayer.instance.gameData.setFlag(FLAG.UNIQUE_SKELETON_QUEEN_DEAD,1);
	}
	
	protected override void _onSetComponentPhase (PHASE_TRIGGER_TYPE pPhase)
	{
		// Only the half-health phase triggers a second escort summon.
		if(pPhase == PHASE_TRIGGER_TYPE.PHASE_TRIGGER_HEALTH_HALF)
		{
			_spawnEntourage();	
		}
	}
	
	private void _spawnEntourage()
	{
		// Escorts start 38 units to the right of the queen; the point is reset on each call, so
		// every ring begins from the same spot.
		_workPoint.to(38f,0f,0f);
		
		// -1 matches no index, so every escort is a mage without desecration and on the first
		// summon; otherwise the randomly picked index becomes a melee skeleton.
		int dont_spawn_mage = ConstantsPlayer.instance.gameData.desecration > 0 ? (flagFirstSpawn ? -1 : SolterexCloud.instance.random.getRandomInt(0,_ENTOURAGE_COUNT-1)) : -1;
		
		for(int i = 0; i < _ENTOURAGE_COUNT; i++)
		{
			ConstantsEvent.instance.spawnEnemySafe((ENEMY_TYPE)(i == dont_spawn_mage ? SPAWN_DESIGNATION.EXCLUSIVE_SKELETON_MELEE : SPAWN_DESIGNATION.EXCLUSIVE_SKELETON_MAGE),_pos.x + _workPoint.x,_pos.y + _workPoint.y,PARTICLE_TYPE.WARP_GREEN_IN,false);	
			
			// Integer division: 4 escorts are 90 degrees apart and 5 are 72.
			_workPoint.rotate(360/_ENTOURAGE_COUNT);
		}
		
		flagFirstSpawn = false;
	}

}
