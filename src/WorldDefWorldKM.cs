/*
 * Builds a level on the WorldDefWorld1 definition, whose constructor runs first. On top of it,
 * this level sets a 19 by 19 stamp, its own PILLAR and SINGLE lists and no elites. The map is a
 * single fill with no bosses, no traps, no pickups, chests or interactives, and no countdown. The
 * one enemy type is a target dummy, passed with very large values 10000 and 100000.
 */
using UnityEngine;

public class WorldDefWorldKM : WorldDefWorld1
{
	public WorldDefWorldKM()
	{
		_setStampSize(19, 19);
		
		_setMapName ("world_name_worldkm");
		_color = new Color(0.45f,0,0);
		_setDifficulties(0.5f, 0);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
		                 4, 100, 5, 100
		                 );
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
		                 9, 100, 10, 100, 11, 100, 12, 100
			);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.NUM_ELITES,
			0, 100
			);
	}
	
	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLDKM;
	}
	
	public override ProceduralBuilderBase getBuilder()
	{
		return new ProceduralBuilderSingleFill();
	}

	public override bool allowPickups(){return false;}
	public override bool allowChests(){return false;}
	public override bool allowInteractives(){return false;}
	public override bool allowTraps(){return false;}
	public override bool allowEnemies(){return true;}

		
	protected override void _initBossTypes()
	{
		
	}
	
	public override bool doTimeCountdown()
	{
		return false;
	}
	
	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_WX_TARGET_DUMMY, 100, 0, 10000, 0, 100000));
	}

	protected override void _initTraps()
	{
	}
	
}
