using UnityEngine;

/// <summary>
/// World 4 boss arena, one fixed stamp. The World 4 constructor runs first, so every setting here
/// replaces or adds to the World 4 one.
/// </summary>
public class WorldDefWorld4Boss : WorldDefWorld4
{
	public WorldDefWorld4Boss()
	{
		_setStampSize(19, 15);

		_setMapName("world_name_world4_boss");
		_music = SOUND.deathstate_music_preboss;
		_color = new Color(0.5f, 0.1f, 0.05f);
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
		return WORLD_DEF.WORLD4_BOSS;
	}

	/// <summary>The queen brings the prince, her twin, with her; he is never drawn alone.</summary>
	protected override void _initBossTypes()
	{
		_addBossWeight(ENEMY_TYPE.ENEMY_W4_BOSS_MINOTAUR, 100);
		_addBossWeight(ENEMY_TYPE.ENEMY_W4_BOSS_QUEEN, 100);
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
