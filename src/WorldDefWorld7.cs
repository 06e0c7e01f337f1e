/*
 * Sets up the World7 level definition in the same way as World6: visuals and music, then one id
 * and value list per WORLD_WEIGHT_TYPE, including a SUB_FLOOR list. It also adds a custom
 * requirement and uses a negative-style builder. World7 also ties a "hardmode" setpiece to the
 * player's desecration level: requiredSetpieceList names it, and _checkIfStampExcluded drops
 * stamps of that subId until desecration reaches 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldDefWorld7 : WorldDefinition
{
	public WorldDefWorld7() : base("environment007_", 1024){

		_setStampSize(9, 11);
		
		_setMapIcon(SPRITE.planes_07_grave);
		_setMapName("world_name_world7");
		_music = SOUND.deathstate_music_world7_graveoftime_loop_final;
		_setPortalFrame(SPRITE.setpiece_portal_frame_grave);
		_color = new Color(0,0,0);
		_setSkybox (SPRITE.background_tex_w07);


		//empty ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO,
			0, 100, 1, 10, 2, 10
		);
		
		// pillar ratios
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO,
 			0, 100, 1, 100
			);
		
		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL_RATIO,
		                 0, 100, 1, 30
		                 );
		
		//roof
		_addWeightMatrix(WORLD_WEIGHT_TYPE.ROOF,
			0, 100, 1, 100, 2, 100
		);
		
		//Walls
		_addWeightMatrix(WORLD_WEIGHT_TYPE.WALL,
			0, 100, 1, 100, 2, 100, 3, 100, 4, 100, 5, 100, 
			6, 100
		);
		
		//floor patterns
		_addWeightMatrix(WORLD_WEIGHT_TYPE.FLOOR,
			0, 100, 1, 5, 2, 5, 3, 5, 5, 5, 
			6, 5, 7, 10, 8, 100, 9, 100
		);
		
		//singles
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SINGLE,
			 0, 100, 1, 100, 2, 100, 3, 100, 4, 100, 5, 100,
			6, 100
		);
		//decals
		_addWeightMatrix(WORLD_WEIGHT_TYPE.DECAL,
			0, 10, 1, 10, 2, 100, 3, 100, 6, 10, 7, 10, 
			8, 10, 9, 10, 10, 100, 11, 100, 12, 100, 13, 100
		);

		//pillars
		_addWeightMatrix(WORLD_WEIGHT_TYPE.PILLAR,
			0, 100, 1, 100, 2, 100, 3, 100, 4, 100, 5, 100,
			6, 100, 7, 100, 8, 100, 9, 100, 10, 100
		);
		
		// sub floor
		_addWeightMatrix(WORLD_WEIGHT_TYPE.SUB_FLOOR,
			 0, 100, 1, 100, 2, 100
			);
		
		// _addCustomReq(4, 2) returns an object that the chained addReq call sets up in place, on
		// the BACKGROUND layer. Because this is in the constructor, the requirement exists before
		// any instance method, getBuilder included, can run.
		_addCustomReq(4, 2)
		.addReq(0, 1, 4, 3, 0, MAP_LAYER.BACKGROUND);
	}
	
	public override WORLD_DEF baseWorld()
	{
		return WORLD_DEF.WORLD7;
	}

	public override float timeLimitMultiplier{ get { return 1.09f;}}
	
	
	public override ProceduralBuilderBase getBuilder()
	{
		_startBuilderWeight();
		// This follows the same pool steps as World6, but the only candidate is a
		// ProceduralBuilderNegative.
		_addBuilderWeight(new ProceduralBuilderNegative(3, 4, 5, 6), 1);
		
		return _getRandomBuilder();
	}


	public override List<string> requiredSetpieceList()
	{
		// A new list is made on every call, so a caller that changes it does not affect later
		// results.
		List<string> result = new List<string>();
		result.Add("hardmode");
		return result;
	}
	protected override bool _checkIfStampExcluded(StampDef pStamp)
	{
		// The hardmode test runs before the base check. With desecration at 0, a "hardmode" stamp
		// returns true here. At 1 or more, or for any other subId, the base check decides.
		if(pStamp.subId == "hardmode" && ConstantsPlayer.instance.gameData.desecration < 1)
		{
			return true;
		}
		
		return base._checkIfStampExcluded(pStamp);
	}

	protected override OverlayParams _buildBlackLightOverlayParam()
	{
		OverlayParams builder = base._buildBlackLightOverlayParam();
		
		// The same value goes to all three channels, so the tint stays grey.
		builder.maskWorldTintR = 0.25f;
		builder.maskWorldTintG = 0.25f;
		builder.maskWorldTintB = 0.25f;
		return builder;
	}
	
	protected override OVERLAY_TYPE _overlayType()
	{
		return OVERLAY_TYPE.SMOKE;
	}

	public override bool allowTraps(){ return false; }

	protected override void _initEnemies()
	{
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_CHITNOR, 50, 0, 3, 0, 100));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_CARRION_FLY, 100, 0, 3, 0, 0));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_CHITNOR_MAGE, 30, 0, 4, 0, 100));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_FACEMELTER, 20, 1, 5, 0, 100));
		
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_SAND_MAN, 20, 1, 2, 2, 0));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_HUSK, 20, 1, 4, 2, 0));
		_addEnemyType(new EnemyWeight(ENEMY_TYPE.ENEMY_W7_SKELETON_PONTIFF, 20, 2, 3, 0, 100));
	}
	
}
