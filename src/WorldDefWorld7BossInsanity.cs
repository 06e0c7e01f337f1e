/*
 * Insanity variant of the World7 boss level. It uses a 19 by 23 stamp and a green tint, and its
 * single boss entry is a World2 insanity miniboss. It returns false from allowEnemies where
 * WorldDefWorld7Boss returns true. The World7 weights, custom requirement and hardmode exclusion
 * are inherited, and the map is a single fill with no countdown.
 */
using UnityEngine;

public class WorldDefWorld7BossInsanity : WorldDefWorld7
{
	public WorldDefWorld7BossInsanity()
	{
		_setStampSize(19, 23);
		
		_setMapName ("world_name_world7_boss");
		
		
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0,0.45f,0);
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
		return WORLD_DEF.WORLD7_BOSS_INSANITY;
	}
	
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W2_MINIBOSS_INSANITY, 100);
	}
	
	public override bool allowPickups(){return false;}
	public override bool allowChests(){return false;}
	public override bool allowInteractives(){return false;}
	public override bool allowTraps(){return false;}
	public override bool allowEnemies(){return false;}
	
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
