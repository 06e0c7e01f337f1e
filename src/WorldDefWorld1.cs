using UnityEngine;

/// <summary>
/// World 1, the first tier of a run. Stamp maps of 3-4 by 3-4 stamps of 10x10 tiles, with the
/// same alternating entry and weight tables as the other worlds.
/// </summary>
public class WorldDefWorld1 : WorldDefinition
{
	public WorldDefWorld1() : base("environment001_", 1024)
	{
		_setStampSize(10, 10);

		_setMapIcon(SPRITE.planes_00_unknown);
		_setMapName("world_name_world1");
		_music = SOUND.deathstate_music_world1;
		_color = new Color(0.2f, 0.6f, 1f);
		_setSkybox(SPRITE.background_tex_w01);
		_setDifficulties(_DIFFICULTY_BASIC);

		//empty ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100, 1, 10
		);

		// pillar ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
			0, 60, 1, 40
		);

		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL_RATIO,
			0, 100, 1, 15
		);

		//roof
		_addWeightMatrix(WORLD_WEIGHT_TYPE.ROOF,
			0, 100, 1, 20, 2, 20
		);

		//Walls
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 100, 1, 50, 2, 50, 3, 20, 4, 20
		);

		//floor patterns
		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			0, 100, 1, 30, 2, 30, 3, 10
		);

		//pillars
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 100, 1, 100, 2, 50, 3, 50
		);

		//singles
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
			0, 100, 1, 100, 2, 100, 3, 50
		);

		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL,
			0, 100, 1, 100, 2, 50, 3, 50, 4, 20
		);
	}

	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.WORLD1;
	}

	public override ProceduralBuilderBase getBuilder()
	{
		_startBuilderWeight();
		_addBuilderWeight(new ProceduralBuilderStamp(3, 4, 3, 4), 1);
		return _getRandomBuilder();
	}

	protected override OVERLAY_TYPE _overlayType()
	{
		return OVERLAY_TYPE.SACRED_SYMBOLS;
	}

	public override bool allowTraps(){ return false; }

	/// <summary>
	/// Skeletons and mind flayers always; modrons from the second floor; the skeleton queen at most
	/// once a floor from the second floor, never as an elite.
	/// </summary>
	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W1_SKELETON, 60, 0, 12, 0, 10));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W1_MIND_FLAYER, 30, 0, 6, 0, 5));

		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W1_MODRON, 30, 1, 5, 1, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_UNIQUE_SKELETON_QUEEN, 10, 2, 1, 1, 0));
	}
}
