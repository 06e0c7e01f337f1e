using UnityEngine;

/// <summary>
/// World 4: caves carved by the negative builder of 3-4 by 3-4 stamps of 10x10 tiles. The tables
/// use the same
/// alternating entry and weight layout as the other worlds.
/// </summary>
public class WorldDefWorld4 : WorldDefinition
{
	public WorldDefWorld4() : base("environment004_", 1024)
	{
		_setStampSize(10, 10);

		_setMapIcon(SPRITE.planes_04_tartarus_unlock);
		_setMapName("world_name_world4");
		_music = SOUND.deathstate_music_world4;
		_color = new Color(1f, 0.3f, 0.1f);
		_setDifficulties(_DIFFICULTY_BASIC);

		//empty ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100, 1, 10, 2, 10
		);

		// pillar ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
			0, 50, 1, 50
		);

		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL_RATIO,
			0, 100, 1, 20
		);

		//roof
		_addWeightMatrix(WORLD_WEIGHT_TYPE.ROOF,
			0, 100, 1, 30, 2, 30
		);

		//Walls
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 100, 1, 100, 2, 50, 3, 50, 4, 20, 5, 20
		);

		//floor patterns
		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			0, 100, 1, 40, 2, 40, 3, 10, 4, 10
		);

		//pillars
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 100, 1, 100, 2, 100, 3, 50
		);

		//singles
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
			0, 100, 1, 100, 2, 50, 3, 50
		);

		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL,
			0, 100, 1, 100, 2, 100, 3, 50, 4, 50
		);

		// sub floor
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SUB_FLOOR,
			0, 100, 1, 100
		);
	}

	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.WORLD4;
	}

	public override ProceduralBuilderBase getBuilder()
	{
		_startBuilderWeight();
		_addBuilderWeight(new ProceduralBuilderNegative(3, 4, 3, 4), 1);
		return _getRandomBuilder();
	}

	protected override OVERLAY_TYPE _overlayType()
	{
		return OVERLAY_TYPE.FRACTAL;
	}

	public override bool allowTraps(){ return false; }

	/// <summary>
	/// Imps, runners and bats always; two of the incubus, succubus and caged skeleton; the
	/// channeler from the second floor.
	/// </summary>
	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_BLUE_IMP, 50, 0, 10, 0, 10));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_DEMON_RUNNER_RED, 40, 0, 8, 0, 10));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_SUCCUBUS_BAT, 30, 0, 6, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_INCUBUS, 20, 1, 3, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_SUCCUBUS, 20, 1, 3, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_SKELETON_CAGED_BLACK, 20, 1, 3, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_CHANNELER, 15, 2, 2, 1, 5));
	}
}
