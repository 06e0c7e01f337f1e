using UnityEngine;

/// <summary>
/// The velvet room: the parlor between runs, where the characters wait to be picked and the exit
/// starts a run. One fixed stamp, no enemies, pickups, chests or traps, and no clock.
/// </summary>
public class WorldDefVelvetRoom : WorldDefinition
{
	public WorldDefVelvetRoom() : base("environment000_", 1024)
	{
		_setStampSize(21, 15);

		_setMapIcon(SPRITE.planes_00_unknown);
		_setMapName("world_name_velvet_room");
		_music = SOUND.deathstate_music_library;
		_color = new Color(0.6f, 0.1f, 0.2f);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
			0, 100
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 100, 1, 100, 2, 100
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			0, 100, 1, 20
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 100, 1, 100
		);

		_addWeightMatrix(WORLD_WEIGHT_TYPE.NUM_ELITES,
			0, 100
		);
	}

	public override WORLD_DEF world()
	{
		return WORLD_DEF.VELVET_ROOM;
	}

	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.VELVET_ROOM;
	}

	public override ProceduralBuilderBase getBuilder()
	{
		return new ProceduralBuilderSingleFill();
	}

	public override bool allowPickups(){ return false; }
	public override bool allowChests(){ return false; }
	public override bool allowEnemies(){ return false; }
	public override bool allowTraps(){ return false; }

	public override bool doTimeCountdown()
	{
		return false;
	}

	public override bool doFogLayer()
	{
		return false;
	}

	protected override bool _allowBlackLightRay()
	{
		return false;
	}
}
