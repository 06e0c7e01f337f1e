using UnityEngine;

/// <summary>
/// The branch dungeon, reached through an optional exit or a warp and queued after the current
/// world. Small caves of 2-3 by 2-3 stamps of 9x9 tiles, with enemies of several worlds.
/// </summary>
public class WorldDefBranchDungeon1 : WorldDefinition
{
	public WorldDefBranchDungeon1() : base("environment002_", 1024)
	{
		_setStampSize(9, 9);

		_setMapIcon(SPRITE.planes_00_unknown);
		_setMapName("world_name_branch_dungeon_1");
		_music = SOUND.deathstate_music_metal_bitcrushed;
		_color = new Color(0.5f, 1f, 0.2f);
		_setDifficulties(0, _DIFFICULTY_BASIC);

		//empty ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100, 2, 20
		);

		// pillar ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
			0, 50, 1, 50
		);

		//Walls
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 100, 1, 100, 2, 100
		);

		//floor patterns
		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			0, 100, 1, 50
		);

		//pillars
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 100, 1, 100
		);

		//singles
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
			0, 100, 1, 100
		);

		// sub floor
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SUB_FLOOR,
			0, 100
		);
	}

	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.BRANCH_DUNGEON_1;
	}

	public override ProceduralBuilderBase getBuilder()
	{
		_startBuilderWeight();
		_addBuilderWeight(new ProceduralBuilderNegative(2, 3, 2, 3), 1);
		return _getRandomBuilder();
	}

	/// <summary>
	/// A branch leads nowhere further, so it offers no optional exit of its own.
	/// </summary>
	protected override bool _checkIfStampExcluded(StampDef pStamp)
	{
		if (pStamp.subId == "customexit")
		{
			return true;
		}

		return base._checkIfStampExcluded(pStamp);
	}

	protected override OVERLAY_TYPE _overlayType()
	{
		return OVERLAY_TYPE.FRACTAL;
	}

	public override bool allowTraps(){ return false; }

	/// <summary>
	/// A mix of the first worlds' enemies; more elites than a normal floor.
	/// </summary>
	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W1_SKELETON, 40, 0, 8, 0, 20));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W3_SPIDER, 40, 0, 8, 0, 20));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W4_BLUE_IMP, 30, 0, 6, 0, 20));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W2_DEEP_ONE, 20, 1, 4, 0, 20));
	}
}
