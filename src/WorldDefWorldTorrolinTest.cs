/*
 * Builds a test level on WorldDefWorld7, so it inherits the World7 weights, custom requirement,
 * setpiece list and hardmode exclusion. It adds a 29 by 29 stamp and PILLAR and SINGLE lists that
 * match WorldDefWorldKM's. It registers one boss at weight 50 and no regular enemy types. Unlike
 * the boss levels, it never calls _setDifficulties.
 */
using UnityEngine;

public class WorldDefWorldTorrolinTest : WorldDefWorld7
{
	public WorldDefWorldTorrolinTest()
	{
		_setStampSize(29, 29);
		
		_setMapName ("world_name_worlddevintest");
		_color = new Color(0.45f,0,0);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
		                 4, 100, 5, 100
		                 );
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
		                 9, 100, 10, 100, 11, 100, 12, 100
		                 );
	}
	
	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLDDEVINTEST;
	}

	public override bool allowPickups(){return false;}
	public override bool allowChests(){return false;}
	public override bool allowInteractives(){return false;}
	public override bool allowTraps(){return false;}
	public override bool allowEnemies(){return true;}
	
	public override ProceduralBuilderBase getBuilder()
	{
		return new ProceduralBuilderSingleFill();
	}
		
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W7_BOSS_CHITNORQUEEN, 50);
	}
	
	public override bool doTimeCountdown()
	{
		return false;
	}
	
	protected override void _initEnemies()
	{
	}
}
