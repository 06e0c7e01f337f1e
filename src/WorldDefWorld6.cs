/*
 * Sets up the World6 level definition. The constructor first sets the stamp size, map icon and
 * name, music, portal frame, tint color and skybox. It then registers one list per
 * WORLD_WEIGHT_TYPE, each written as alternating id and value entries. The overrides answer
 * WorldDefinition's queries: which base world this is, a time limit factor, which builder lays out
 * the map, the overlay settings, that traps are off, and which enemy types are added. The boss
 * subclasses run this constructor first and then change parts of it.
 */
using UnityEngine;

public class WorldDefWorld6 : WorldDefinition
{
	/// <summary>
	/// The two base arguments go to WorldDefinition. Subclasses that name no base constructor still
	/// run this one, so all of these settings are in place before the subclass constructor body
	/// runs.
	/// </summary>
	public WorldDefWorld6() : base("environment006_", 1024)
	{
		_setStampSize(11, 11);
		
		_setMapIcon(SPRITE.planes_06_arcanium);
		_setMapName("world_name_world6");
		_music = SOUND.deathstate_music_world6;
		_setPortalFrame(SPRITE.setpiece_portal_frame_arcanium);
		_color = new Color(1, 0, 1);
		_setSkybox (SPRITE.background_tex_w06);
		
		//empty ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100
		);
		
		// pillar ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
 			0, 70, 1, 50
			);
		
		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL_RATIO,
		                 0, 100, 1, 10
		                 );
		
		//roof
		_addWeightMatrix(WORLD_WEIGHT_TYPE.ROOF,
			0, 100, 1, 10, 2, 10
		);
		
		//Walls
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 10, 1, 10, 2, 10, 3, 10, 4, 10, 5, 10, 
			6, 10, 7, 10, 8, 10, 9, 10, 10, 10,
			11, 10, 12, 10, 13, 10
			);
		
		//floor patterns
		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			8, 100
		);
		
		//pillars
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 30, 1, 30, 2, 30, 3, 30, 4, 30, 5, 30,
			6, 30, 7, 30, 8, 30, 9, 30, 10, 30,
			11, 30, 12, 30, 13, 30, 14, 30, 15, 30,
			16, 30, 17, 30, 18, 30, 19, 30
		);
		
		//singles
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
			0, 10, 1, 10, 2, 10, 3, 10, 4, 10, 5, 10, 6, 10,
			7, 10, 8, 10, 9, 10, 11, 10, 12, 10,
			13, 10, 14, 10, 15, 10, 16, 10, 17, 10
		);
		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL,
			0, 10, 1, 10, 2, 10, 3, 10, 4, 10, 5, 10,
			8, 10, 9, 10, 12, 10, 13, 10, 14, 10, 15, 10,
			16, 10
		);
	}
	
	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.WORLD6;
	}
	
	
	/// <summary>
	/// The value is 0.91 here, against 1.09 in WorldDefWorld7.
	/// </summary>
	public override float timeLimitMultiplier{ get { return 0.91f;}}
	
	
	public override ProceduralBuilderBase getBuilder()
	{
		// The pool is started first, then filled, then drawn from. With one stamp builder of
		// weight 1 in it, that builder is the only candidate, and a new instance is made on every
		// call.
		_startBuilderWeight();
		_addBuilderWeight(new ProceduralBuilderStamp(3, 4, 5, 6), 1);
		return _getRandomBuilder();
	}
	
	protected override OverlayParams _buildBlackLightOverlayParam()
	{
		// The base params are kept and only the three mask tint channels are changed, all to 0.75.
		OverlayParams builder = base._buildBlackLightOverlayParam();
		
		builder.maskWorldTintR = 0.75f;
		builder.maskWorldTintG = 0.75f;
		builder.maskWorldTintB = 0.75f;
		return builder;
	}
	
	protected override OverlayParams _buildDefaultOverlayParams()
	{
		OverlayParams builder = base._buildDefaultOverlayParams();
		
		return builder;
	}
	
	protected override OVERLAY_TYPE _overlayType()
	{
		return OVERLAY_TYPE.FRACTAL;
	}

	public override bool allowTraps(){ return false; }

	protected override void _initEnemies()
	{
		// The first four entries pass 0 as their second value, and the last three pass 1 or 2.
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_ABYSSAL_HORROR, 50, 0, 1, 0, 0));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_WITCH_WHITE, 30, 0, 5, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_WITCH_BLACK, 20, 0, 10, 0, 5));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_SKELETON_CONEHEAD, 50, 0, 1, 0, 10));

		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_SARCOPHAGUS, 20, 1, 2, 0, 0));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_STARCHILD_ELDER, 15, 1, 5, 2, 15));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W6_SKELETON_LICH, 20, 2, 4, 2, 10));
	}
}
