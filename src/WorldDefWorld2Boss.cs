using UnityEngine;

/// <summary>
/// World 2 boss arena, one fixed stamp. The World 2 constructor runs first, so every setting here
/// replaces or adds to the World 2 one.
/// </summary>
public class WorldDefWorld2Boss : WorldDefWorld2
{
	public WorldDefWorld2Boss()
	{
		_setStampSize(19, 15);

		_setMapName("world_name_world2_boss");
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0.1f, 0.4f, 0.2f);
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
		return WORLD_DEF.WORLD2_BOSS;
	}

	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W2_BOSS_DAGON, 100);
		_addBossWeight(ENEMY_TYPE.ENEMY_W2_BOSS_FLESHBLOB, 100);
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

	protected override void _initTraps()
	{
		//add none
	}

	public override bool doTimeCountdown()
	{
		return false;
	}
}
