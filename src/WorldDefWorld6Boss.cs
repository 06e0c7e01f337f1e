/*
 * Turns World6 into its boss level. After the World6 constructor runs, this one replaces the stamp
 * size, map name, music, color and difficulties, and adds WALL_EMPTY_RATIO and NUM_ELITES lists. A
 * single boss type is registered with weight 100. Pickups, chests, interactives and traps are off,
 * the map uses a single-fill builder, the camera offset is 0 and the time countdown is off.
 * baseWorld still reports WORLD6 because it is not overridden.
 */
using UnityEngine;

public class WorldDefWorld6Boss : WorldDefWorld6
{
	public WorldDefWorld6Boss()
	{
		_setStampSize(19, 15);
		
		_setMapName ("world_name_world6_boss");
		
		
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0.45f,0,0.45f);
		_setDifficulties (0.5f, 0);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100
		);
		
		_addWeightMatrix(WORLD_WEIGHT_TYPE.NUM_ELITES,
			0, 100
			);
	}
	
	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLD6_BOSS;
	}
	
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID, 100);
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

	public override float customCameraOffset()
	{
		return 0f;
	}
	
	public override bool doTimeCountdown()
	{
		return false;
	}
}
