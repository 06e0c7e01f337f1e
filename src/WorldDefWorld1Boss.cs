using UnityEngine;

/// <summary>
/// World 1 boss arena, one fixed stamp. The World 1 constructor runs first, so every setting here
/// replaces or adds to the World 1 one.
/// </summary>
public class WorldDefWorld1Boss : WorldDefWorld1
{
	public WorldDefWorld1Boss()
	{
		_setStampSize(19, 15);

		_setMapName("world_name_world1_boss");
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0.1f, 0.3f, 0.5f);
		_setDifficulties(_DIFFICULTY_BOSS, 0);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.NUM_ELITES,
			0, 100
		);
	}

	public override WORLD_DEF world()
	{
		return WORLD_DEF.WORLD1_BOSS;
	}

	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W1_BOSS_LICH, 100);
		_addBossWeight(ENEMY_TYPE.ENEMY_W1_BOSS_CRYSTAL_COUNCIL, 100);
	}

	public override bool allowPickups(){ return false; }
	public override bool allowChests(){ return false; }
	public override bool allowTraps(){ return false; }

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
