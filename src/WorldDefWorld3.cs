using UnityEngine;

/// <summary>
/// World 3: stamp maps of 3-4 by 3-4 stamps of 10x10 tiles. The tables use the same
/// alternating entry and weight layout as the other worlds.
/// </summary>
public class WorldDefWorld3 : WorldDefinition
{
	public WorldDefWorld3() : base("environment003_", 1024)
	{
		_setStampSize(10, 10);

		_setMapIcon(SPRITE.planes_00_unknown);
		_setMapName("world_name_world3");
		_music = SOUND.deathstate_music_world3;
		_color = new Color(1f, 0.8f, 0.3f);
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
		return WORLD_DEF.WORLD3;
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

	/// <summary>
	/// Spiders and driders always; pharaohs as a tier 1 pick; the beholder at most once a floor
	/// from the second floor, never as an elite.
	/// </summary>
	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W3_SPIDER, 60, 0, 12, 0, 10));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W3_DRIDER, 30, 0, 6, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W3_PHARAOH, 30, 1, 4, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_UNIQUE_BEHOLDER, 10, 2, 1, 1, 0));
	}

	/// <summary>
	/// Traps spend enemy points: TRAP_SPIDERS costs 10.
	/// </summary>
	protected override void _initTraps()
	{
		_addTrapType(new FixtureWeight(FIXTURE_TYPE.TRAP_SPIDERS, 100, 10, 0));
	}
}
