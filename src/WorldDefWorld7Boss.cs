/*
 * Turns World7 into its boss level after the World7 constructor has run. It sets a 19 by 19 stamp,
 * a WALL_EMPTY_RATIO list of 1, 100 in place of World7's id 0, and no elites. Two boss types are
 * registered with equal weight 100, one of them a World2 boss. Everything else is inherited from
 * World7, including the hardmode stamp exclusion.
 */
using UnityEngine;


public class WorldDefWorld7Boss : WorldDefWorld7
{
	public WorldDefWorld7Boss()
	{
		_setStampSize(19, 19);
		
		_setMapName ("world_name_world7_boss");

		
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0,0,0);
		_setDifficulties (0.5f, 0);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			1, 100
		);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.NUM_ELITES,
			0, 100
			);
		
	}
	
	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLD7_BOSS;
	}
	
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W7_BOSS_CHITNORQUEEN, 100);
		_addBossWeight(ENEMY_TYPE.ENEMY_W2_BOSS_FLESHBLOB, 100);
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
	
	protected override void _initEnemies()
	{
		//add none
	}
	
	public override bool doTimeCountdown()
	{
		return false;
	}
}
