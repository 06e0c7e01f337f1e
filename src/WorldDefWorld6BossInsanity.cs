/*
 * Builds the insanity variant of the World6 boss level on top of the World6 constructor. It uses a
 * 21 by 20 stamp, the insane form of the boss, and a DECAL_RATIO list of only 0, 100. Unlike
 * WorldDefWorld6Boss, it returns false from allowEnemies. It has no camera offset override.
 * Pickups, chests, interactives and traps are off, the map is a single fill with no countdown, and
 * world() reports WORLD6_BOSS_INSANITY while baseWorld stays WORLD6.
 */
using UnityEngine;

public class WorldDefWorld6BossInsanity : WorldDefWorld6
{
	public WorldDefWorld6BossInsanity()
	{
		_setStampSize(21, 20);
		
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
		
		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL_RATIO,
		                 0, 100
		                 );
	}
	
	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLD6_BOSS_INSANITY;
	}
	
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W6_BOSS_THE_ID_INSANE, 100);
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
