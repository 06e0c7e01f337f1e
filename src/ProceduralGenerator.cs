using System;
using System.Collections.Generic;
using UnityEngine;

public class ProceduralGenerator
{
	/// <summary>
	/// The second number passed to the weighted setTile calls matches these row indexes, for
	/// example 3 for floor and 9 for subfloor.
	/// </summary>
	private const int _INDEX_ROOF_HALF = 0;

	private const int _INDEX_ROOF = 1;

	private const int _INDEX_WALL = 2;

	private const int _INDEX_FLOOR = 3;

	private const int _INDEX_FLOOR_HALF = 4;

	private const int _INDEX_SINGLE_TILE = 5;

	private const int _INDEX_FLOOR_DECAL = 6;

	private const int _INDEX_PILLAR_BASE = 8;

	private const int _INDEX_SUBFLOOR = 9;

	public const string SCRIPT_DEFAULT_PLAYER = "player_start";

	public const string SCRIPT_DEFAULT_EXIT = "player_exit";

	public const string SCRIPT_DEFAULT_OPTION_EXIT = "player_custom_exit";

	public const string SCRIPT_DEFAULT_BOSS = "boss_spawn";

	public const string SCRIPT_DEFAULT_CHEST = "chest_spawn";

	public const string SCRIPT_DEFAULT_HARDMODE = "hardmode_spawn";

	public const string SCRIPT_DEFAULT_CHEST_ELITE = "chest_spawn_elite";

	public const string SCRIPT_DEFAULT_MERCHANT = "merchant_spawn";

	public const string SCRIPT_DEFAULT_MERCHANT_ITEM = "merchant_item";

	public const string SCRIPT_DEFAULT_MERCHANT_GAMBLE_CHEST = "merchant_gamble_item";

	public const string SCRIPT_DEFAULT_MERCHANT_GAMBLE_MONEY = "merchant_gamble_money";

	public const string SCRIPT_DEFAULT_MERCHANT_GAMBLE_ALL = "merchant_gamble_all_money_item";

	public const string SCRIPT_DEFAULT_ZOO = "zoo";

	private Dictionary<TILE_TYPES, int> _indexes;

	private List<WMIntPoint> _availableTiles;

	private StampDef[] _stamps;

	private ProceduralMapData _data;

	private WorldDefinition _def;

	private LayerData _layerSubFloor;

	private LayerData _layerBackground;

	private LayerData _layerMidground;

	private LayerData _layerDecal;

	private LayerData _layerForeground;

	private LayerData _layerCollision;

	private LayerData _layerCustomZ;

	private WMPoint _workPoint;

	private readonly object[] _shootOverCustomData = new object[1] { false };

	private readonly List<TriggerData> __safeReturnTrigger = new List<TriggerData>();

	public ProceduralGenerator(WORLD_DEF pPlaylistItem)
	{
		_indexes = new WMDictionary<TILE_TYPES, int>();
		_def = ConstantsLevel.instance.getWorldDef(pPlaylistItem);
		_logProcess("Create World: " + _def.mapName);
		// Must run after _def is set, because it reads the flat indexes from the world definition.
		_fillSources();
		_workPoint = new WMPoint(0f, 0f, 0f);
	}

	public void dispose()
	{
		_indexes = null;
		_availableTiles = null;
		_stamps = null;
		_data = null;
		_layerSubFloor = null;
		_layerBackground = null;
		_layerMidground = null;
		_layerDecal = null;
		_layerForeground = null;
		_layerCollision = null;
		_layerCustomZ = null;
		_workPoint = null;
	}

	public ProceduralMapData createTileData(int pSeed = -1)
	{
		// Allows up to 51 attempts: the first one plus 50 retries while the post-decrement count
		// stays above zero. After the last attempt _data is returned whatever the result.
		int num = 50;
		ProceduralBuilderBase proceduralBuilderBase = null;
		do
		{
			int num2 = pSeed;
			if (num2 <= 0)
			{
				num2 = SolterexCloud.instance.random.getRandomInt(1, 323505, "gamegen");
			}
			// Only the first attempt may use the caller's seed. Each retry draws a new one,
			// because a seed that failed once would fail again.
			pSeed = -1;
			Debug.Log("Beginning Level Gen with seed: " + num2);
			// Stores the seed before seeding the stream, so the rejection logs further down can
			// report it.
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_LEVEL_SEED, num2);
			SolterexCloud.instance.random.setSeed("levelgen", num2);
			if (proceduralBuilderBase != null)
			{
				proceduralBuilderBase.dispose();
				proceduralBuilderBase = null;
			}
			proceduralBuilderBase = _def.getBuilder();
			proceduralBuilderBase.calcCompleteMapSize();
			if (_data != null)
			{
				_data.dispose();
				_data = null;
			}
			_data = new ProceduralMapData(_def, proceduralBuilderBase.stampW * _def.stampX, proceduralBuilderBase.stampH * _def.stampY);
			OverlayManager.instance.rebuildWorldOverlay(_data, false);
			_def.fillWeights();
			_availableTiles = null;
			_stamps = null;
			_layerSubFloor = null;
			_layerBackground = null;
			_layerMidground = null;
			_layerDecal = null;
			_layerForeground = null;
			_layerCollision = null;
			_layerCustomZ = null;
		}
		while (!_startRandomProceduralGeneration(proceduralBuilderBase) && num-- > 0);
		return _data;
	}

	private void _fillSources()
	{
		_indexes.Add(TILE_TYPES.ROOF_TOP_EDGE, _def.getFlatIndex(0, 0));
		_indexes.Add(TILE_TYPES.ROOF, _def.getFlatIndex(0, 1));
		_indexes.Add(TILE_TYPES.WALL, _def.getFlatIndex(0, 2));
		_indexes.Add(TILE_TYPES.FLOOR, _def.getFlatIndex(0, 3));
		_indexes.Add(TILE_TYPES.FLOOR_HALF, _def.getFlatIndex(0, 4));
		_indexes.Add(TILE_TYPES.SUB_FLOOR, _def.getFlatIndex(0, 9));
		_indexes.Add(TILE_TYPES.EMPTY, _def.getFlatIndex(-1, -1));
	}

	private void _logProcess(string pLog)
	{
	}

	private bool _startRandomProceduralGeneration(ProceduralBuilderBase pBuilder)
	{
		_layerSubFloor = _addLayer(MAP_LAYER.SUB_FLOOR);
		_layerBackground = _addLayer(MAP_LAYER.BACKGROUND);
		_layerMidground = _addLayer(MAP_LAYER.MIDGROUND);
		_layerDecal = _addLayer(MAP_LAYER.DECAL);
		_layerForeground = _addLayer(MAP_LAYER.FOREGROUND);
		_layerCollision = _addLayer(MAP_LAYER.COLLISION);
		_layerCustomZ = _addLayer(MAP_LAYER.CUSTOMZ, pDoTileReq: false);
		_logProcess("BUILT STANDARD LAYER SET");
		// A fresh stamp grid and fresh layers are built for every attempt.
		_stamps = new StampDef[pBuilder.stampW * pBuilder.stampH];
		_logProcess("BUILT STAMP ARRAY");
		pBuilder.runFirstPass(_data, _stamps, _indexes);
		_logProcess("RAN BUILDER FIST PASS");
		// Runs between the builder's two passes, so the second pass sees the start, end and
		// setpiece stamps.
		_addRequiredStamps(pBuilder);
		_logProcess("BUILT REQIURED STAMPS");
		pBuilder.runSecondPass(_data, _stamps, _indexes);
		_logProcess("RAN BUILDER SECOND PASS");
		_runStampArray(pBuilder);
		_logProcess("RAN STAMP ARRAY");
		// Runs after the stamps so that no stamp can overwrite the roof border. The border also
		// keeps the floor flood fill from touching the map edge.
		_buildEdges();
		_logProcess("BUILT EDGES");
		// A false result makes createTileData retry with a new seed.
		if (!_checkAvailableChunks(pBuilder))
		{
			return false;
		}
		_logProcess("BUILT AVAILABLE CHUNKS");
		_processWorldChunks();
		_logProcess("BUILT CHUNKS");
		_buildCollision();
		_logProcess("BUILT COLLISION");
		_prettify();
		_logProcess("PRETTIFIED MAP");
		_placeEntities();
		_logProcess("PLACED ENTITIES");
		_logProcess("DONE!");
		return true;
	}

	private void _logLayer(LayerData pLayer)
	{
		string text = string.Empty;
		for (int i = 0; i < pLayer.height; i++)
		{
			for (int j = 0; j < pLayer.width; j++)
			{
				text += $"\t{pLayer.getTileIndex(j, i)}, ";
			}
			text += "\n";
		}
		Debug.Log(text);
	}

	private LayerData _addLayer(MAP_LAYER pId, bool pDoTileReq = true)
	{
		LayerData layerData = new LayerData(pId, _data.widthInTiles, _data.heightInTiles, 1f, pDoTileReq);
		_data.layer[pId] = layerData;
		return layerData;
	}

	private void _addRequiredStamps(ProceduralBuilderBase pBuilder)
	{
		pBuilder.calcPlayerStartAndExit();
		// Start goes in the bottom stamp row at column playerX, and the end goes in the top row.
		_setStampAtXY(pBuilder.playerX, pBuilder.stampH - 1, _def.getStamp(STAMP_TYPE.START, false), pBuilder);
		if (_def.checkStamp(STAMP_TYPE.END))
		{
			_setStampAtXY(pBuilder.endX, 0, _def.getStamp(STAMP_TYPE.END, false), pBuilder);
		}
		if (_def.checkStamp(STAMP_TYPE.CHEST))
		{
			int num = _getRandomEmptyStampIndex();
			if (num >= 0)
			{
				_setStampAtIndex(num, _def.getStamp(STAMP_TYPE.CHEST, false));
			}
		}
		// Without a SET stamp, the setpiece list, the merchant and the random sets are all
		// skipped.
		if (!_def.checkStamp(STAMP_TYPE.SET))
		{
			return;
		}
		List<string> list = _def.requiredSetpieceList();
		if (list != null)
		{
			if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.INCREASE_MERCHANT_APPEAR))
			{
				if (list == null)
				{
					list = new List<string>();
				}
				list.Add("merchant");
			}
			else if (ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN) >= 1 && SolterexCloud.instance.random.getRandomFloat(0f, 1f, "levelgen") < 0.84f)
			{
				list.Add("merchant");
			}
			if (list != null)
			{
				foreach (string item in list)
				{
					if (_def.hasStampById(item, item))
					{
						int num2 = _getRandomEmptyStampIndex();
						if (num2 >= 0)
						{
							_setStampAtIndex(num2, _def.getStampById(item, item, true));
						}
					}
				}
				list = null;
			}
		}
		int randomInt = SolterexCloud.instance.random.getRandomInt(1, 2, "levelgen");
		for (int i = 0; i < randomInt; i++)
		{
			_findAndPlaceStamp(STAMP_TYPE.SET);
		}
	}

	private void _findAndPlaceStamp(STAMP_TYPE pStampType)
	{
		int num = _getRandomEmptyStampIndex();
		if (num >= 0)
		{
			StampDef stamp = _def.getStamp(pStampType, true);
			if (stamp != null)
			{
				_setStampAtIndex(num, stamp);
			}
		}
	}

	private void _runStampArray(ProceduralBuilderBase pBuilder)
	{
		StampDef stampDef = null;
		for (int i = 0; i < pBuilder.stampH; i++)
		{
			for (int j = 0; j < pBuilder.stampW; j++)
			{
				stampDef = _getStampAtXY(j, i, pBuilder);
				if (stampDef != null)
				{
					// Stamp cell (j,i) starts at tile (j*stampX, i*stampY). With stampX 10, column
					// 2 starts at tile x 20.
					_doStamp(j * _def.stampX, i * _def.stampY, stampDef);
				}
			}
		}
	}

	private void _buildEdges()
	{
		for (int i = 0; i < _layerBackground.width; i++)
		{
			_layerBackground.setTile(_data, i, 0, _indexes[TILE_TYPES.ROOF]);
			_layerBackground.setTile(_data, i, _layerBackground.height - 1, _indexes[TILE_TYPES.ROOF]);
		}
		// Stops one short of the bottom row, because the loop above already filled it.
		for (int j = 0; j < _layerBackground.height - 1; j++)
		{
			_layerBackground.setTile(_data, 0, j, _indexes[TILE_TYPES.ROOF]);
			_layerBackground.setTile(_data, _layerBackground.width - 1, j, _indexes[TILE_TYPES.ROOF]);
		}
	}

	private bool _checkAvailableChunks(ProceduralBuilderBase pBuilder)
	{
		// Every map must have a player_start trigger. Without one, indexing the empty list
		// returned by _triggerTilePos throws.
		WMIntPoint tPos = _triggerTilePos("player_start")[0].tilePos;
		List<ContiguousChunk> list = _buildChunkList(_layerBackground, TILE_TYPES.FLOOR);
		foreach (ContiguousChunk item in list)
		{
			if (item.containsWMIntPoint(tPos))
			{
				_availableTiles = new List<WMIntPoint>();
				foreach (ContiguousPoint item2 in item.array)
				{
					_availableTiles.Add(new WMIntPoint(item2.x, item2.y));
				}
			}
			item.dispose();
		}
		list = null;
		if (_availableTiles == null)
		{
			Debug.Log("[ProceduralGenerator](_buildAvailableChunks) WARNING: Unable to locate player START " + ConstantsPlayer.instance.gameData.levelSeed);
			Debug.Log("Level TXT file for >" + _def.mapName + "< may not contain valid START position");
			return false;
		}
		// Marks safe tiles before carving out the spawn-free area around the start. That carving
		// uses pRemoveSafe false, so those tiles stay safe.
		_data.setSafeTiles(_availableTiles);
		// Clears a 10x10 block from tPos-5 to tPos+4 in both axes from the spawn pool. Nothing is
		// placed right next to the player.
		_removeExclusion(tPos.x - 5, tPos.y - 5, 10, 10);
		// The size and reachability checks below run only for maps built from more than one stamp.
		if (_stamps.Length > 1)
		{
			// Requires at least one stamp's worth of reachable floor. For example, 10x10 stamps
			// need 100 tiles.
			int num = _def.stampX * _def.stampY;
			if (_availableTiles.Count < num)
			{
				Debug.Log("[ProceduralGenerator](_buildAvailableChunks) Throwing out small map at seed " + ConstantsPlayer.instance.gameData.levelSeed);
				return false;
			}
			// Every other trigger needs at least one instance on a tile reachable from the start,
			// or the whole map is rejected.
			foreach (string key in _data.trigger.Keys)
			{
				if (key == "player_start")
				{
					continue;
				}
				if (!_triggerAvailable(key))
				{
					Debug.Log(string.Format("[ProceduralGenerator](_buildAvailableChunks) Can't reach trigger \"{0}\" of map on seed \"{1}\"", key, ConstantsPlayer.instance.gameData.levelSeed));
					return false;
				}
			}
			StampDef stampDef = null;
			for (int i = 0; i < pBuilder.stampH; i++)
			{
				for (int j = 0; j < pBuilder.stampW; j++)
				{
					stampDef = _getStampAtXY(j, i, pBuilder);
					if (stampDef == null || stampDef.noMonsterChance <= 0f)
					{
						continue;
					}
					// Chances of 1 or more skip the draw. Only chances strictly between 0 and 1
					// consume a levelgen number.
					if (stampDef.noMonsterChance >= 1f || SolterexCloud.instance.random.getRandomFloat(0f, 1f, "levelgen") < stampDef.noMonsterChance)
					{
						_removeExclusion(j * _def.stampX, i * _def.stampY, _def.stampX, _def.stampY);
					}
				}
			}
			stampDef = null;
		}
		return true;
	}

	private void _processWorldChunks()
	{
		List<ContiguousChunk> list = _buildChunkList(_layerBackground, TILE_TYPES.ROOF);
		while (list.Count > 0)
		{
			// Chunks are taken from the end of the list and disposed once they have been drawn.
			ContiguousChunk contiguousChunk = list[list.Count - 1];
			list.RemoveAt(list.Count - 1);
			int wallType = _def.getWeight(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO);
			switch (wallType)
			{
			case 0:
			{
				// A chunk of a single tile becomes a floor-backed pillar or a single decoration
				// instead of a wall. The break below leaves the switch, so the wall fill is
				// skipped.
				if (contiguousChunk.array.Count == 1)
				{
					{
						foreach (ContiguousPoint item2 in contiguousChunk.array)
						{
							switch (_def.getWeight(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO))
							{
							case 0:
							{
								int weight2 = _def.getWeight(WORLD_WEIGHT_TYPE.PILLAR);
								_layerBackground.setTile(_data, item2.x, item2.y, _indexes[TILE_TYPES.FLOOR]);
								if (item2.y > 0)
								{
									// The pillar top sits on the foreground one tile higher, so it
									// draws over whatever is above the base.
									_layerForeground.setTile(_data, item2.x, item2.y - 1, weight2, 7);
								}
								_layerMidground.setTile(_data, item2.x, item2.y, weight2, 8);
								_addCircularCollisionAtTile(item2.x, item2.y, pShootOver: false);
								break;
							}
							case 1:
							{
								int weight = _def.getWeight(WORLD_WEIGHT_TYPE.SINGLE);
								_layerBackground.setTile(_data, item2.x, item2.y, _indexes[TILE_TYPES.FLOOR]);
								_layerMidground.setTile(_data, item2.x, item2.y, weight, 5);
								_addCircularCollisionAtTile(item2.x, item2.y, pShootOver: true);
								break;
							}
							}
						}
						break;
					}
				}
				foreach (ContiguousPoint item3 in contiguousChunk.array)
				{
					_layerBackground.setTile(_data, item3.x, item3.y, -1);
					_layerMidground.setTile(_data, item3.x, item3.y, _indexes[TILE_TYPES.WALL]);
					if (item3.y > 0)
					{
						// The roof goes one tile above each wall tile, on the foreground.
						_layerForeground.setTile(_data, item3.x, item3.y - 1, _indexes[TILE_TYPES.ROOF]);
					}
				}
				break;
			}
			case 1:
			case 2:
			{
				foreach (ContiguousPoint item4 in contiguousChunk.array)
				{
					_layerBackground.setTile(_data, item4.x, item4.y, -1);
					_layerMidground.setTile(_data, item4.x, item4.y, _indexes[TILE_TYPES.EMPTY]);
					// Type 2 also puts subfloor under the emptied tiles. Type 1 leaves it bare.
					if (wallType == 2)
					{
						_layerSubFloor.setTile(_data, item4.x, item4.y, _indexes[TILE_TYPES.SUB_FLOOR]);
					}
				}
				foreach (ContiguousPoint item5 in contiguousChunk.array)
				{
					// An emptied tile directly below floor becomes a half floor.
					if (item5.y > 0 && _layerBackground.getTileIndex(item5.x, item5.y - 1) == _indexes[TILE_TYPES.FLOOR])
					{
						_layerBackground.setTile(_data, item5.x, item5.y, _indexes[TILE_TYPES.FLOOR_HALF]);
					}
				}
				break;
			}
			}
			contiguousChunk.dispose();
			contiguousChunk = null;
		}
		list = null;
	}

	private void _buildCollision()
	{
		for (int i = 0; i < _layerMidground.height; i++)
		{
			for (int j = 0; j < _layerMidground.width; j++)
			{
				// Collision codes 5 and 6 come from setpiece 'c' and 'b' tiles. They are swapped
				// here for pillars, which rewrite the code to 3 or 4.
				switch (_layerCollision.getTileIndex(j, i))
				{
				case -1:
				{
					if (_layerMidground.getTileIndex(j, i) != -1)
					{
						// Any tile with midground art leaves both the spawn pool and the safe set.
						_removeExclusion(j, i, 1, 1, pRemoveSafe: true);
						// EMPTY midground is cleared and gets collision 1, the same code setpiece
						// 's' tiles get. Other midground gets 0.
						if (_layerMidground.getTileIndex(j, i) == _indexes[TILE_TYPES.EMPTY])
						{
							_layerMidground.setTile(_data, j, i, -1);
							_layerCollision.setTile(_data, j, i, 1);
						}
						else
						{
							_layerCollision.setTile(_data, j, i, 0);
						}
					}
					else
					{
						_layerCollision.setTile(_data, j, i, -1);
					}
					break;
				}
				case 1:
					_removeExclusion(j, i, 1, 1, pRemoveSafe: true);
					break;
				case 5:
					_addCircularCollisionAtTile(j, i, pShootOver: false);
					break;
				case 6:
					_addCircularCollisionAtTile(j, i, pShootOver: true);
					break;
				}
			}
		}
	}

	private void _prettify()
	{
		for (int i = 0; i < _data.heightInTiles; i++)
		{
			for (int j = 0; j < _data.widthInTiles; j++)
			{
				// Row 0 is skipped because it has no tile above it. A roof with nothing above it
				// gets the half-roof variant.
				if (_layerForeground.getTileIndex(j, i) == _indexes[TILE_TYPES.ROOF] && i > 0)
				{
					if (_layerForeground.getTileIndex(j, i - 1) == -1)
					{
						_layerForeground.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.HALF_ROOF), 0);
					}
					else
					{
						_layerForeground.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.ROOF), 1);
					}
				}
				// Checked after the roof rewrite, so every foreground tile, roof or not, leaves
				// the spawn and safe sets.
				if (_layerForeground.getTileIndex(j, i) >= 0)
				{
					_removeExclusion(j, i, 1, 1, pRemoveSafe: true);
				}
				if (_layerMidground.getTileIndex(j, i) == _indexes[TILE_TYPES.WALL])
				{
					_layerMidground.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.WALL), 2);
				}
				if (_layerBackground.getTileIndex(j, i) == _indexes[TILE_TYPES.FLOOR])
				{
					_layerBackground.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.FLOOR), 3);
					// Only floors without a setpiece decal can get a random decal, and only when
					// the ratio weight comes up 1.
					if (_layerDecal.getTileIndex(j, i) < 0 && _def.getWeight(WORLD_WEIGHT_TYPE.DECAL_RATIO) == 1)
					{
						_layerDecal.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.DECAL), 6);
					}
				}
				if (_layerBackground.getTileIndex(j, i) == _indexes[TILE_TYPES.FLOOR_HALF])
				{
					_layerBackground.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.HALF_FLOOR), 4);
				}
				if (_layerSubFloor.getTileIndex(j, i) == _indexes[TILE_TYPES.SUB_FLOOR])
				{
					_layerSubFloor.setTile(_data, j, i, _def.getWeight(WORLD_WEIGHT_TYPE.SUB_FLOOR), 9);
				}
			}
		}
	}

	private void _placeEntities()
	{
		// Reseeds levelgen from the level seed plus 32. Entity placement then depends only on the
		// seed, not on how many draws the layout used.
		SolterexCloud.instance.random.setSeed("levelgen", ConstantsPlayer.instance.gameData.levelSeed + 32);
		int num = _def.enemyPoints(_availableTiles.Count);
		int num2 = _def.pickupPoints(_availableTiles.Count);
		if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.INCREASE_CHEST_ON_LEVEL))
		{
			num2 *= 2;
		}
		// The shadow budget is half the enemy points, floored, taken before traps spend them. For
		// example, 13 points gives 6, and at 5 per shadow that is 2 shadows.
		int num3 = Mathf.FloorToInt((float)num * 0.5f);
		_logProcess("Available Space: " + _availableTiles.Count);
		_logProcess("ENEMY POINTS: " + num + "\nPICKUP POINTS: " + num2);
		foreach (TriggerData item in _triggerTilePos("player_exit"))
		{
			_addExit(item, null);
		}
		foreach (TriggerData item2 in _triggerTilePos("player_custom_exit"))
		{
			_addExit(item2, _data.def.buildOptionalExit());
		}
		foreach (TriggerData item3 in _triggerTilePos("playerswap_priest"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_PRIEST, _finalizeLocForEntity(item3.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item4 in _triggerTilePos("playerswap_woman"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_WOMAN, _finalizeLocForEntity(item4.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item5 in _triggerTilePos("playerswap_scar"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SCAR, _finalizeLocForEntity(item5.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item6 in _triggerTilePos("playerswap_pumpkin"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_PUMPKIN, _finalizeLocForEntity(item6.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item7 in _triggerTilePos("playerswap_brawler"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_BRAWLER, _finalizeLocForEntity(item7.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item8 in _triggerTilePos("playerswap_embalmer"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_EMBALMER, _finalizeLocForEntity(item8.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item9 in _triggerTilePos("playerswap_eye"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_EYE, _finalizeLocForEntity(item9.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item10 in _triggerTilePos("playerswap_horror"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_HORROR, _finalizeLocForEntity(item10.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item11 in _triggerTilePos("playerswap_scientist"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SCIENTIST, _finalizeLocForEntity(item11.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item12 in _triggerTilePos("playerswap_skeleton_king"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SKELETON_KING, _finalizeLocForEntity(item12.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item13 in _triggerTilePos("playerswap_slime"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SLIME, _finalizeLocForEntity(item13.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item14 in _triggerTilePos("playerswap_starcreep"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_STARCREEP_RUG, _finalizeLocForEntity(item14.tilePos, pRandom: false), _data);
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_STARCREEP, _finalizeLocForEntity(item14.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item15 in _triggerTilePos("playerswap_succubus"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SUCCUBUS, _finalizeLocForEntity(item15.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item16 in _triggerTilePos("parlor_hardmode"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_HARDMODE_PERMANENT, _finalizeLocForEntity(item16.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item17 in _triggerTilePos("forge_1"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_FORGE_1, _finalizeLocForEntity(item17.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item18 in _triggerTilePos("forge_2"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_FORGE_2, _finalizeLocForEntity(item18.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item19 in _triggerTilePos("forge_spawn"))
		{
			ConstantsGameplay.instance.addEnemyEntityData(ENEMY_TYPE.ENEMY_WX_WARLORD_FURNACE, _finalizeLocForEntity(item19.tilePos, pRandom: false), _data, true);
		}
		foreach (TriggerData item20 in _triggerTilePos("portal_switch"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_PORTAL_SWITCH, _finalizeLocForEntity(item20.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item21 in _triggerTilePos("library_candle_wall"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_WALL, _finalizeLocForEntity(item21.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item22 in _triggerTilePos("library_candle_floor"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_FLOOR, _finalizeLocForEntity(item22.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item23 in _triggerTilePos("library_candle_desk"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_DESK, _finalizeLocForEntity(item23.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData item24 in _triggerTilePos("library_terminal"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_TERMINAL, _finalizeLocForEntity(item24.tilePos, pRandom: false), _data);
		}
		if (_def.allowChests())
		{
			string text = "chest_world";
			_def.populateFixtureWeights();
			SolterexCloud.instance.random.startWeight(text);
			SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.CHEST_BIG, 200.0, text, false);
			if (_def.hasBooksToDrop())
			{
				// With books allowed, a big chest is twice as likely as a book, 200 to 100.
				SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.BOOK, 100.0, text, false);
			}
			foreach (TriggerData item25 in _triggerTilePos("chest_spawn"))
			{
				ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>(text, "levelgen"), _finalizeLocForEntity(item25.tilePos, pRandom: false), _data);
			}
			SolterexCloud.instance.random.endWeight(text);
			text = null;
		}
		if (_def.allowPickups())
		{
			SolterexCloud.instance.random.startWeight("fix");
			SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.CHEST_SMALL, 20.0, "fix", false);
			// Ends only because addFixtureEntityData returns a positive cost each time.
			while (num2 > 0)
			{
				num2 -= ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>("fix", "levelgen"), _finalizeLocForEntity(_getRandomEmptyPoint(), pRandom: false), _data);
			}
			// The hardmode interactive spawns only while hardmode is not yet active.
			if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 0)
			{
				_spawnFixturesFromTrigger("hardmode_spawn", FIXTURE_TYPE.INTERACTIVE_HARDMODE);
			}
			// Merchants, elite chests and the other trigger fixtures spawn only when pickups are
			// allowed.
			_spawnFixturesFromTrigger("chest_spawn_elite", FIXTURE_TYPE.CHEST_ELITE);
			_spawnFixturesFromTrigger("merchant_spawn", FIXTURE_TYPE.MERCHANT_SIT);
			_spawnFixturesFromTrigger("merchant_item", FIXTURE_TYPE.MERCHANT_ITEM);
			_spawnFixturesFromTrigger("merchant_gamble_item", FIXTURE_TYPE.MERCHANT_GAMBLE_ITEM);
			_spawnFixturesFromTrigger("merchant_gamble_money", FIXTURE_TYPE.MERCHANT_GAMBLE_MONEY);
			_spawnFixturesFromTrigger("merchant_gamble_all_money_item", FIXTURE_TYPE.MERCHANT_GAMBLE_ALL);
			_spawnFixturesFromTrigger("item_unlock", FIXTURE_TYPE.INTERACTIVE_RANDOM_UNLOCK);
			_spawnFixturesFromTrigger("fixture_organ_thief_spawn", FIXTURE_TYPE.INTERACTIVE_ORGAN_THIEF);
		}
		if (_def.allowTraps())
		{
			int num4 = 0;
			bool flag = _def.populateTrapWeights();
			// Traps spend the enemy budget. They stop at the cap, when no trap weights exist, or
			// when points run out.
			while (num4 < _def.trapCountCap && flag && num > 0)
			{
				num -= ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>("trap", "levelgen"), _finalizeLocForEntity(_getRandomEmptyPoint()), _data);
				num4++;
				// Each trap rolls against floor(cap/2), so an early stop can never come before
				// floor(cap/2)+1 traps are placed.
				if (SolterexCloud.instance.random.getRandomInt(0, num4, "levelgen") > Mathf.FloorToInt((float)(_def.trapCountCap / 2)))
				{
					break;
				}
			}
		}
		while (num3 > 0)
		{
			_addShadow(ref num3);
		}
		_def.populateEnemyWeights();
		if (_def.hasBoss())
		{
			foreach (TriggerData item26 in _triggerTilePos("boss_spawn"))
			{
				ENEMY_TYPE weight = SolterexCloud.instance.random.getWeight<ENEMY_TYPE>("ent_boss", "levelgen");
				ConstantsGameplay.instance.addEnemyEntityData(weight, _finalizeLocForEntity(item26.tilePos, pRandom: false), _data, false);
			}
		}
		if (!_def.allowEnemies())
		{
			return;
		}
		Dictionary<ENEMY_TYPE, int> tCounts = new Dictionary<ENEMY_TYPE, int>();
		int tNum = 0;
		int num5 = _def.getWeight(WORLD_WEIGHT_TYPE.NUM_ELITES);
		if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.EXTRA_ELITE_IN_LEVEL))
		{
			num5++;
		}
		// Elites appear only once the player has lost at least once or is deeper than the first
		// level. They also spend enemy points.
		if (num5 > 0 && (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.LOSSES) > 0 || ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DEPTH) > 0))
		{
			// Stops when the elite pool empties. Types that reach their max count are removed from
			// it by _addEnemy.
			while (num5 > 0 && SolterexCloud.instance.random.getWeightSize("ent_elite") > 0)
			{
				num5--;
				_addEnemy("ent_elite", ref tNum, ref num, pElite: true, tCounts);
			}
			if (num5 > 0)
			{
				Debug.Log("[ProceduralGenerator](_placeEntities) No more elite types available to place. Should have " + num5 + " more.");
			}
		}
		while (num > 0 && SolterexCloud.instance.random.getWeightSize("ent") > 0)
		{
			_addEnemy("ent", ref tNum, ref num, pElite: false, tCounts);
		}
	}

	private void _addShadow(ref int pShadowPoints)
	{
		// Shadows are placed with no offset and without removing their tile, so the tile stays in
		// the spawn pool.
		ConstantsGameplay.instance.addShadowEntityData(_finalizeLocForEntity(_getRandomEmptyPoint(), true, 0, 0, false), _data);
		pShadowPoints -= 5;
	}

	private void _addEnemy(string pWeight, ref int pNumEnemies, ref int pEnemyPoints, bool pElite, Dictionary<ENEMY_TYPE, int> pCounts)
	{
		ENEMY_TYPE weight = SolterexCloud.instance.random.getWeight<ENEMY_TYPE>(pWeight, "levelgen");
		pEnemyPoints -= ConstantsGameplay.instance.addEnemyEntityData(weight, _finalizeLocForEntity(_getRandomEmptyPoint()), _data, pElite);
		if (!pCounts.ContainsKey(weight))
		{
			pCounts.Add(weight, 0);
		}
		pCounts[weight]++;
		int enemyMaxCount = _def.getEnemyMaxCount(weight);
		// A max of -1 means unlimited. Otherwise, reaching the max removes the type from both the
		// normal and elite pools.
		if (enemyMaxCount > -1 && pCounts[weight] >= enemyMaxCount)
		{
			SolterexCloud.instance.random.removeWeight(weight, "ent");
			SolterexCloud.instance.random.removeWeight(weight, "ent_elite");
		}
		pNumEnemies++;
	}

	private void _addExit(TriggerData t, WorldPlaylistGroup pGroup)
	{
		ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.EXIT, _finalizeLocForEntity(t.tilePos, pRandom: false), _data, pGroup);
		// Pillars on both sides of the exit narrow the approach to the exit tile itself.
		_addCircularCollisionAtTile(t.tilePos.x - 1, t.tilePos.y, pShootOver: false);
		_addCircularCollisionAtTile(t.tilePos.x + 1, t.tilePos.y, pShootOver: false);
	}

	private void _spawnFixturesFromTrigger(string tTrigger, FIXTURE_TYPE pType)
	{
		foreach (TriggerData item in _triggerTilePos(tTrigger))
		{
			ConstantsGameplay.instance.addFixtureEntityData(pType, _finalizeLocForEntity(item.tilePos, pRandom: false), _data);
		}
	}

	private int _spawnZoo(WMIntPoint pPosOnGrid)
	{
		return 0;
	}

	private int _getRandomEmptyStampIndex()
	{
		// Chooses uniformly among empty stamp slots. Returns -1 once the grid is full, and ends
		// the weight set on both paths.
		SolterexCloud.instance.random.startWeight("emptystamp");
		for (int i = 0; i < _stamps.Length; i++)
		{
			if (_stamps[i] == null)
			{
				SolterexCloud.instance.random.addWeight(i, 1.0, "emptystamp", false);
			}
		}
		if (SolterexCloud.instance.random.getWeightSize("emptystamp") < 1)
		{
			SolterexCloud.instance.random.endWeight("emptystamp");
			return -1;
		}
		int result = SolterexCloud.instance.random.getWeight<int>("emptystamp", "levelgen");
		SolterexCloud.instance.random.endWeight("emptystamp");
		return result;
	}

	private void _setStampAtXY(int pX, int pY, StampDef pStamp, ProceduralBuilderBase pBuilder)
	{
		// Index is y*stampW + x%stampW, so x wraps: with stampW 4, (5,1) gives 5.
		int num = Mathf.FloorToInt((float)(pY * pBuilder.stampW)) + pX % pBuilder.stampW;
		_stamps[num] = pStamp;
	}

	private void _setStampAtIndex(int pIndex, StampDef pStamp)
	{
		_stamps[pIndex] = pStamp;
	}

	private StampDef _getStampAtXY(int pX, int pY, ProceduralBuilderBase pBuilder)
	{
		return _stamps[Mathf.FloorToInt((float)(pY * pBuilder.stampW)) + pX % pBuilder.stampW];
	}

	private void _fillLayer(MAP_LAYER pId, int pIndex)
	{
		_data.layer[pId].fillLayer(pIndex);
	}

	private void _doStamp(int pX, int pY, StampDef pStamp)
	{
		LayerData layerData = null;
		bool flag = pStamp.flipH && SolterexCloud.instance.random.getRandomInt(0, 1, "levelgen") == 0;
		bool flag2 = pStamp.flipV && SolterexCloud.instance.random.getRandomInt(0, 1, "levelgen") == 0;
		string empty = string.Empty;
		for (int i = 0; i < pStamp.height; i++)
		{
			for (int j = 0; j < pStamp.width; j++)
			{
				empty = pStamp.getStringAt(flag ? (pStamp.width - 1 - j) : j, flag2 ? (pStamp.height - 1 - i) : i);
				// A "-1" cell leaves the tile untouched. Any other cell first becomes floor and
				// may then be raised to roof.
				if (empty != "-1")
				{
					_layerBackground.setTile(_data, pX + j, pY + i, _indexes[TILE_TYPES.FLOOR]);
					switch (empty)
					{
					case "1":
						_layerBackground.setTile(_data, pX + j, pY + i, _indexes[TILE_TYPES.ROOF]);
						break;
					case "2":
					case "3":
					case "4":
					case "5":
					case "6":
					case "7":
					case "8":
					case "9":
						// Digits 2 to 9 are roof chances. "5" becomes roof when the 0..10 draw is
						// at most 5.
						if (SolterexCloud.instance.random.getRandomInt(0, 10, "levelgen") <= Convert.ToInt32(empty))
						{
							_layerBackground.setTile(_data, pX + j, pY + i, _indexes[TILE_TYPES.ROOF]);
						}
						break;
					}
				}
			}
		}
		foreach (SetpieceDef setdef in pStamp.setdefs)
		{
			if (!pStamp.setpiece.ContainsKey(setdef.index))
			{
				continue;
			}
			WMIntPoint wMIntPoint = pStamp.setpiece[setdef.index];
			WMIntPoint wMIntPoint2 = setdef.chunk.origin();
			foreach (ContiguousPoint item in setdef.chunk.array)
			{
				int num = pX + item.x;
				int num2 = pY + item.y;
				_layerCustomZ.setTile(_data, num, num2, -1);
				// The fourth character of a setpiece cell picks its layer and collision code.
				switch (pStamp.getStringAt(item.x, item.y)[3])
				{
				case 'f':
					// Foreground setpiece tiles sort by row: pY 20 with zsort 3 gives 736.
					_layerCustomZ.setTile(_data, num, num2, (pY + setdef.zsort[item.x]) * 32);
					layerData = _layerForeground;
					break;
				case 'm':
					layerData = _layerMidground;
					break;
				case 's':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, num, num2, 1);
					break;
				case 'c':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, num, num2, 5);
					break;
				case 'b':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, num, num2, 6);
					break;
				case 'd':
				case 'x':
					layerData = _layerDecal;
					break;
				}
				// The source tile is the setpiece origin plus this tile's offset within its chunk.
				layerData.setTile(_data, pX + item.x, pY + item.y, wMIntPoint.x + item.x - wMIntPoint2.x, wMIntPoint.y + item.y - wMIntPoint2.y);
			}
		}
		foreach (string key in pStamp.triggers.Keys)
		{
			string text = _def.processTrigger(key);
			// Triggers that processTrigger maps to a zero-length name are dropped.
			if (text.Length <= 0)
			{
				continue;
			}
			foreach (WMIntPoint trigger in pStamp.getTriggerList(key))
			{
				// Trigger positions are mirrored the same way as the tiles, so they stay on the
				// matching cells.
				_data.addTrigger(text, pX + (flag ? (pStamp.width - 1 - trigger.x) : trigger.x), pY + (flag2 ? (pStamp.height - 1 - trigger.y) : trigger.y));
			}
		}
		layerData = null;
	}

	private void _addCircularCollisionAtTile(int pX, int pY, bool pShootOver)
	{
		// The -8 offset raises the pillar 8 pixels above the usual foot point of the tile.
		WMPoint pos = _finalizeLocForEntity(new WMIntPoint(pX, pY), false, 0, -8);
		// Blocking pillars all share one {false} custom-data array, so that array must never be
		// changed. Shoot-over pillars carry none.
		_data.entity.Add(new EntityData(typeof(InvisiblePillar), pos.x, pos.y, 0, pShootOver ? null : _shootOverCustomData));
		pos = null;
		_layerCollision.setTile(_data, pX, pY, pShootOver ? 4 : 3);
	}

	private void _removeExclusion(int pX, int pY, int pW = 1, int pH = 1, bool pRemoveSafe = false)
	{
		for (int i = pX; i < pX + pW; i++)
		{
			for (int j = pY; j < pY + pH; j++)
			{
				int num = _availableTiles.Count;
				// Scans backwards so that RemoveAt does not skip entries. Duplicates are removed
				// as well.
				while (num-- > 0)
				{
					if (_availableTiles[num].x == i && _availableTiles[num].y == j)
					{
						_availableTiles.RemoveAt(num);
						// Clears the safe flag only for tiles that were still in the pool.
						if (pRemoveSafe)
						{
							_data.setSafeTile(i, j, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes into the shared _workPoint and returns it, so every call overwrites the previous
	/// result. Callers must use the point before calling again. Tile (2,3) with no offset or jitter
	/// gives (80,127): the x is the tile centre, and the y is one pixel above the tile's bottom
	/// edge.
	/// </summary>
	private WMPoint _finalizeLocForEntity(WMIntPoint pTilePos, bool pRandom = true, int pOffsetX = 0, int pOffsetY = 0, bool pRemove = true)
	{
		if (pRemove)
		{
			_removeExclusion(pTilePos.x, pTilePos.y);
		}
		_workPoint.x = pTilePos.x * 32 + 16 + pOffsetX;
		_workPoint.y = pTilePos.y * 32 + 32 + pOffsetY - 1;
		if (pRandom)
		{
			_workPoint.x += SolterexCloud.instance.random.getRandomInt(-5, 5, "levelgen");
			_workPoint.y += SolterexCloud.instance.random.getRandomInt(-3, 0, "levelgen");
		}
		return _workPoint;
	}

	private WMIntPoint _getRandomEmptyPoint()
	{
		return _availableTiles[SolterexCloud.instance.random.getRandomInt(0, _availableTiles.Count - 1, "levelgen")];
	}

	private WMIntPoint _getNearbyEmptyPoint(WMPoint pPosOnGrid)
	{
		return _availableTiles[SolterexCloud.instance.random.getRandomInt(0, _availableTiles.Count - 1, "levelgen")];
	}

	private List<ContiguousChunk> _buildChunkList(LayerData pLayer, TILE_TYPES pSearchIndex)
	{
		List<ContiguousChunk> list = new List<ContiguousChunk>();
		List<bool> list2 = new List<bool>();
		for (int i = 0; i < pLayer.height; i++)
		{
			for (int j = 0; j < pLayer.width; j++)
			{
				list2.Add(pLayer.getTileIndex(j, i) == _indexes[pSearchIndex]);
			}
		}
		_findChunksForIndex(list2, pLayer, list);
		list2 = null;
		return list;
	}

	private void _findChunksForIndex(List<bool> pArray, LayerData pLayer, List<ContiguousChunk> pChunks)
	{
		// Repeats flood fills until no unclaimed cell is left to seed one. The last pass finds
		// nothing and disposes its empty chunk.
		bool flag = true;
		ContiguousChunk contiguousChunk;
		bool flag2 = false;
		while (flag)
		{
			flag = false;
			contiguousChunk = new ContiguousChunk();
			for (int i = 0; i < pArray.Count; i++)
			{
				if (pArray[i])
				{
					contiguousChunk.addPoint(i % pLayer.width, Mathf.FloorToInt((float)(i / pLayer.width)));
					// Claimed cells are cleared so that no cell can join two chunks.
					pArray[i] = false;
					flag = true;
					break;
				}
			}
			flag2 = false;
			while (!flag2)
			{
				flag2 = true;
				for (int j = 0; j < contiguousChunk.array.Count; j++)
				{
					ContiguousPoint contiguousPoint = contiguousChunk.array[j];
					if (contiguousPoint.isChecked)
					{
						continue;
					}
					// Grows the chunk through the four side neighbours only; diagonal cells stay
					// separate.
					if (contiguousPoint.y > 0 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 0, -1, pLayer.width))
					{
						flag2 = false;
					}
					if (contiguousPoint.y < pLayer.height - 1 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 0, 1, pLayer.width))
					{
						flag2 = false;
					}
					if (contiguousPoint.x > 0 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, -1, 0, pLayer.width))
					{
						flag2 = false;
					}
					if (contiguousPoint.x < pLayer.width - 1 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 1, 0, pLayer.width))
					{
						flag2 = false;
					}
					contiguousPoint.isChecked = true;
				}
			}
			if (contiguousChunk.array.Count > 0)
			{
				pChunks.Add(contiguousChunk);
			}
			else
			{
				contiguousChunk.dispose();
			}
			contiguousChunk = null;
		}
	}

	private bool _checkChunkArray(ContiguousChunk tChunk, ContiguousPoint tPoint, List<bool> tArray, int pX, int pY, int pWidth)
	{
		int flatArrayNum = _getFlatArrayNum(tPoint.x + pX, tPoint.y + pY, pWidth);
		if (tArray[flatArrayNum])
		{
			tChunk.addPoint(tPoint.x + pX, tPoint.y + pY);
			tArray[flatArrayNum] = false;
			return true;
		}
		return false;
	}

	private void _removeVarsFromArray(List<string> pArray, List<string> pRemove)
	{
		int num = pArray.Count;
		while (num-- > 0)
		{
			foreach (string item in pRemove)
			{
				// Removes only the first match found, scanning from the end, and then stops.
				if (item == pArray[num])
				{
					pArray.RemoveAt(num);
					return;
				}
			}
		}
	}

	private List<string> _addDirsToArray(List<string> pArray, List<string> pSource, List<string> pCustom)
	{
		foreach (string item in pSource)
		{
			// Each source entry adds four entries: itself and its "l", "r" and "s" variants.
			pArray.Add(item);
			pArray.Add(item + "l");
			pArray.Add(item + "r");
			pArray.Add(item + "s");
		}
		foreach (string item2 in pCustom)
		{
			pArray.Add(item2);
		}
		return pArray;
	}

	private int _getFlatArrayNum(int pX, int pY, int pWidth)
	{
		return Mathf.FloorToInt((float)(pY * pWidth)) + pX % pWidth;
	}

	private void _addTriggerAtTile(string pId, int pX, int pY)
	{
		_data.addTrigger(pId, pX, pY);
	}

	private List<TriggerData> _triggerTilePos(string pTrigger)
	{
		if (!_data.trigger.ContainsKey(pTrigger))
		{
			// Returns one shared empty list for missing triggers, so callers must never add to it.
			return __safeReturnTrigger;
		}
		return _data.trigger[pTrigger];
	}

	private bool _triggerAvailable(string pTrigger)
	{
		// True when any instance of the trigger lies on a reachable tile. A trigger with no
		// instances is never available.
		foreach (WMIntPoint availableTile in _availableTiles)
		{
			foreach (TriggerData item in _triggerTilePos(pTrigger))
			{
				if (availableTile.equals(item.tilePos))
				{
					return true;
				}
			}
		}
		return false;
	}

	private enum WALK_TYPE
	{
		RANDOM,
		DIAGONAL
	}
}
