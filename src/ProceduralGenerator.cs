/*
 * Builds a tile map for one world definition by retrying seeded random generation until a layout
 * passes its reachability checks, then fills it with fixtures and enemies. createTileData drives
 * each attempt: a builder from the world definition lays out a grid of stamps, required stamps
 * take their slots, and _doStamp paints each stamp as placeholder tile indexes onto freshly
 * created layers. The layout is then enclosed, flood-filled from the player start to find
 * reachable floor, turned into walls, pits and collision, and its placeholders are swapped for
 * weighted tile variants. _availableTiles is the shared pool of reachable, free tiles: many steps
 * remove tiles from it and every random spawn draws from it. Layout and placement rolls use the
 * "levelgen" stream, so the order of random calls here is part of the result and moving a roll
 * changes the map a given seed produces.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ProceduralGenerator
{
	/// <summary>
	/// Tile-sheet row for each placeholder kind; these match the rows passed to getFlatIndex in
	/// _fillSources and the row literals given to setTile in _processWorldChunks and _prettify.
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

	/// <summary>
	/// Trigger names found in stamp maps; the code below spells the same strings as literals, so
	/// changing a constant here does not change what is looked up.
	/// </summary>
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

	/// <summary>
	/// Placeholder index for each tile kind, filled once in the constructor and compared against by
	/// every layout pass until _prettify swaps placeholders for real variants.
	/// </summary>
	private Dictionary<TILE_TYPES, int> _indexes;

	/// <summary>
	/// Reachable floor tiles still free for spawns. Set by _checkAvailableChunks from the region
	/// holding the player start, then shrunk by _removeExclusion as tiles are blocked or taken; it
	/// must be null before that check so a missing start can be detected.
	/// </summary>
	private List<WMIntPoint> _availableTiles;

	/// <summary>
	/// Stamp grid of stampW × stampH slots in row-major order; a null slot is empty and may still
	/// be filled by random placement.
	/// </summary>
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

	/// <summary>
	/// Reused result of _finalizeLocForEntity; each call overwrites it, so a caller must consume
	/// the returned point before the next call.
	/// </summary>
	private WMPoint _workPoint;

	/// <summary>
	/// One shared custom-data array attached to every non-shoot-over invisible pillar.
	/// </summary>
	private readonly object[] _shootOverCustomData = new object[1] { false };

	/// <summary>
	/// Shared empty list returned for absent trigger names so callers can iterate without a null
	/// check; nothing may add to it.
	/// </summary>
	private readonly List<TriggerData> __safeReturnTrigger = new List<TriggerData>();

	/// <summary>
	/// Resolves the world definition and fills the placeholder table once; createTileData can then
	/// run, since each attempt builds its own map data.
	/// </summary>
	public ProceduralGenerator(WORLD_DEF pPlaylistItem)
	{
		_indexes = new WMDictionary<TILE_TYPES, int>();
		_def = ConstantsLevel.instance.getWorldDef(pPlaylistItem);
		_logProcess("Create World: " + _def.mapName);
		_fillSources();
		_workPoint = new WMPoint(0f, 0f, 0f);
	}

	/// <summary>
	/// Drops every reference; the generator cannot generate again after this.
	/// </summary>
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

	/// <summary>
	/// Runs attempts until _startRandomProceduralGeneration succeeds, allowing the first attempt
	/// plus 50 retries counted down in the loop condition, and returns the map data of the last
	/// attempt.
	/// </summary>
	public ProceduralMapData createTileData(int pSeed = -1)
	{
		int attemptsLeft = 50;
		ProceduralBuilderBase proceduralBuilderBase = null;
		do
		{
			int seed = pSeed;
			// A seed of zero or below requests a random one; pSeed is reset afterwards, so a
			// caller's fixed seed is used only on the first attempt and retries get fresh seeds.
			if (seed <= 0)
			{
				seed = SolterexCloud.instance.random.getRandomInt(1, 323505, "gamegen");
			}
			pSeed = -1;
			Debug.Log("Beginning Level Gen with seed: " + seed);
			// The seed is stored in the game flags and reseeds the "levelgen" stream, so every
			// attempt starts its layout rolls from its own seed.
			ConstantsPlayer.instance.gameData.setFlag(FLAG.WORLD_LEVEL_SEED, seed);
			SolterexCloud.instance.random.setSeed("levelgen", seed);
			if (proceduralBuilderBase != null)
			{
				proceduralBuilderBase.dispose();
				proceduralBuilderBase = null;
			}
			// Each attempt gets a new builder and new map data because the builder's stamp counts
			// set the map size: stampW stamps of stampX tiles across and stampH stamps of stampY
			// tiles down.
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
			// Clearing per-attempt state matters: _checkAvailableChunks treats a still-null
			// _availableTiles as "start not found", and the layer fields are recreated by the next
			// attempt.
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
		while (!_startRandomProceduralGeneration(proceduralBuilderBase) && attemptsLeft-- > 0);
		return _data;
	}

	/// <summary>
	/// Each placeholder is the first column of its tile-sheet row; _prettify later replaces the
	/// column with a weighted choice within the same row. EMPTY takes the index for position (-1,
	/// -1).
	/// </summary>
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

	/// <summary>
	/// Fixed pipeline for one attempt; it returns false only when the reachability checks fail, and
	/// createTileData then starts over.
	/// </summary>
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
		_stamps = new StampDef[pBuilder.stampW * pBuilder.stampH];
		_logProcess("BUILT STAMP ARRAY");
		// The builder's first pass fills stamp slots before required stamps take random empty
		// ones; its second pass sees the complete set.
		pBuilder.runFirstPass(_data, _stamps, _indexes);
		_logProcess("RAN BUILDER FIST PASS");
		_addRequiredStamps(pBuilder);
		_logProcess("BUILT REQIURED STAMPS");
		pBuilder.runSecondPass(_data, _stamps, _indexes);
		_logProcess("RAN BUILDER SECOND PASS");
		// Stamps are painted only once the grid is final, since painting consumes random rolls and
		// writes the triggers the later checks read.
		_runStampArray(pBuilder);
		_logProcess("RAN STAMP ARRAY");
		// The border is drawn after stamps so it overwrites them and encloses every map before
		// floor regions are measured.
		_buildEdges();
		_logProcess("BUILT EDGES");
		// Fails the attempt when the start cannot be located, the reachable area is too small or a
		// trigger is cut off; nothing after this runs for a failed layout.
		if (!_checkAvailableChunks(pBuilder))
		{
			return false;
		}
		_logProcess("BUILT AVAILABLE CHUNKS");
		// Walls and pits must exist before collision reads the midground, _prettify must follow
		// both because it replaces the placeholders they compare against, and entities come last
		// because they draw from the final _availableTiles.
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

	/// <summary>
	/// Debug dump of a layer's tile indexes, one text row per map row.
	/// </summary>
	private void _logLayer(LayerData pLayer)
	{
		string output = string.Empty;
		for (int i = 0; i < pLayer.height; i++)
		{
			for (int j = 0; j < pLayer.width; j++)
			{
				output += $"\t{pLayer.getTileIndex(j, i)}, ";
			}
			output += "\n";
		}
		Debug.Log(output);
	}

	/// <summary>
	/// Creates a full-size layer and registers it in the map data under its id, replacing any layer
	/// already stored there.
	/// </summary>
	private LayerData _addLayer(MAP_LAYER pId, bool pDoTileReq = true)
	{
		LayerData layerData = new LayerData(pId, _data.widthInTiles, _data.heightInTiles, 1f, pDoTileReq);
		_data.layer[pId] = layerData;
		return layerData;
	}

	/// <summary>
	/// The start stamp goes in the bottom stamp row at the builder's player column and the end
	/// stamp in the top row at its end column, overwriting those slots; chest and setpiece stamps
	/// only take empty slots and are dropped when none is left.
	/// </summary>
	private void _addRequiredStamps(ProceduralBuilderBase pBuilder)
	{
		pBuilder.calcPlayerStartAndExit();
		_setStampAtXY(pBuilder.playerX, pBuilder.stampH - 1, _def.getStamp(STAMP_TYPE.START, false), pBuilder);
		if (_def.checkStamp(STAMP_TYPE.END))
		{
			_setStampAtXY(pBuilder.endX, 0, _def.getStamp(STAMP_TYPE.END, false), pBuilder);
		}
		if (_def.checkStamp(STAMP_TYPE.CHEST))
		{
			int chestIndex = _getRandomEmptyStampIndex();
			if (chestIndex >= 0)
			{
				_setStampAtIndex(chestIndex, _def.getStamp(STAMP_TYPE.CHEST, false));
			}
		}
		// Without SET stamps in this world no setpieces or extra set stamps are added.
		if (!_def.checkStamp(STAMP_TYPE.SET))
		{
			return;
		}
		List<string> setpieceIds = _def.requiredSetpieceList();
		if (setpieceIds != null)
		{
			// The merchant setpiece is forced by the INCREASE_MERCHANT_APPEAR sacred type, or
			// otherwise added with 0.84 probability while the encourage-merchant flag is at least
			// 1, the roll being drawn only in that case; both apply only when the world returns a
			// required setpiece list.
			if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.INCREASE_MERCHANT_APPEAR))
			{
				if (setpieceIds == null)
				{
					setpieceIds = new List<string>();
				}
				setpieceIds.Add("merchant");
			}
			else if (ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_ENCOURAGE_MERCHANT_SPAWN) >= 1 && SolterexCloud.instance.random.getRandomFloat(0f, 1f, "levelgen") < 0.84f)
			{
				setpieceIds.Add("merchant");
			}
			if (setpieceIds != null)
			{
				foreach (string setpieceId in setpieceIds)
				{
					// Ids without a matching stamp are skipped.
					if (_def.hasStampById(setpieceId, setpieceId))
					{
						int setpieceIndex = _getRandomEmptyStampIndex();
						if (setpieceIndex >= 0)
						{
							_setStampAtIndex(setpieceIndex, _def.getStampById(setpieceId, setpieceId, true));
						}
					}
				}
				setpieceIds = null;
			}
		}
		// getRandomInt is used in this file as inclusive at both ends (see the Count - 1 bound in
		// _getRandomEmptyPoint), so this adds one or two random SET stamps.
		int setCount = SolterexCloud.instance.random.getRandomInt(1, 2, "levelgen");
		for (int i = 0; i < setCount; i++)
		{
			_findAndPlaceStamp(STAMP_TYPE.SET);
		}
	}

	/// <summary>
	/// Fills one random empty slot with a random stamp of the type; if no slot is empty or no stamp
	/// comes back, the grid is unchanged.
	/// </summary>
	private void _findAndPlaceStamp(STAMP_TYPE pStampType)
	{
		int stampIndex = _getRandomEmptyStampIndex();
		if (stampIndex >= 0)
		{
			StampDef stamp = _def.getStamp(pStampType, true);
			if (stamp != null)
			{
				_setStampAtIndex(stampIndex, stamp);
			}
		}
	}

	/// <summary>
	/// Paints every filled slot at its tile origin: slot (j, i) starts at tile (j × stampX, i ×
	/// stampY), so with 10×8-tile stamps slot (2, 1) starts at tile (20, 8).
	/// </summary>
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
					_doStamp(j * _def.stampX, i * _def.stampY, stampDef);
				}
			}
		}
	}

	/// <summary>
	/// Sets the outer ring of the background to ROOF; the second loop stops at height - 1 because
	/// the bottom row is already done, and the top corners are written twice.
	/// </summary>
	private void _buildEdges()
	{
		for (int i = 0; i < _layerBackground.width; i++)
		{
			_layerBackground.setTile(_data, i, 0, _indexes[TILE_TYPES.ROOF]);
			_layerBackground.setTile(_data, i, _layerBackground.height - 1, _indexes[TILE_TYPES.ROOF]);
		}
		for (int j = 0; j < _layerBackground.height - 1; j++)
		{
			_layerBackground.setTile(_data, 0, j, _indexes[TILE_TYPES.ROOF]);
			_layerBackground.setTile(_data, _layerBackground.width - 1, j, _indexes[TILE_TYPES.ROOF]);
		}
	}

	/// <summary>
	/// Flood-fills FLOOR on the background and keeps the region holding the first player_start
	/// trigger as _availableTiles. At least one player_start trigger is required, since element 0
	/// of its list is read.
	/// </summary>
	private bool _checkAvailableChunks(ProceduralBuilderBase pBuilder)
	{
		WMIntPoint tPos = _triggerTilePos("player_start")[0].tilePos;
		List<ContiguousChunk> chunks = _buildChunkList(_layerBackground, TILE_TYPES.FLOOR);
		foreach (ContiguousChunk chunk in chunks)
		{
			if (chunk.containsWMIntPoint(tPos))
			{
				_availableTiles = new List<WMIntPoint>();
				foreach (ContiguousPoint point in chunk.array)
				{
					_availableTiles.Add(new WMIntPoint(point.x, point.y));
				}
			}
			chunk.dispose();
		}
		chunks = null;
		// No region contained the start, so the attempt fails.
		if (_availableTiles == null)
		{
			Debug.Log("[ProceduralGenerator](_buildAvailableChunks) WARNING: Unable to locate player START " + ConstantsPlayer.instance.gameData.levelSeed);
			Debug.Log("Level TXT file for >" + _def.mapName + "< may not contain valid START position");
			return false;
		}
		_data.setSafeTiles(_availableTiles);
		// Clears a 10×10 block from tPos - 5 to tPos + 4 on each axis so random spawns avoid the
		// start; a start at (20, 30) frees x 15 to 24 and y 25 to 34.
		_removeExclusion(tPos.x - 5, tPos.y - 5, 10, 10);
		// Single-stamp maps skip the size, trigger and empty-stamp checks.
		if (_stamps.Length > 1)
		{
			// A multi-stamp map needs at least one stamp's area of reachable floor, counted after
			// the start block was removed; with 10×8 stamps that is 80 tiles.
			int minTiles = _def.stampX * _def.stampY;
			if (_availableTiles.Count < minTiles)
			{
				Debug.Log("[ProceduralGenerator](_buildAvailableChunks) Throwing out small map at seed " + ConstantsPlayer.instance.gameData.levelSeed);
				return false;
			}
			// Every other trigger must sit on a tile still in _availableTiles; because the start
			// block is already removed, a trigger inside it counts as unreachable.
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
					// A noMonsterChance of 0 or less skips the stamp and 1 or more always clears
					// it, neither drawing a roll; only values between draw from "levelgen", so
					// changing a chance can shift every later roll.
					if (stampDef == null || stampDef.noMonsterChance <= 0f)
					{
						continue;
					}
					if (stampDef.noMonsterChance >= 1f || SolterexCloud.instance.random.getRandomFloat(0f, 1f, "levelgen") < stampDef.noMonsterChance)
					{
						// Removes the whole stamp area from the spawn pool, so random enemies,
						// pickups, traps and shadows never land there.
						_removeExclusion(j * _def.stampX, i * _def.stampY, _def.stampX, _def.stampY);
					}
				}
			}
			stampDef = null;
		}
		return true;
	}

	/// <summary>
	/// Splits background ROOF tiles into contiguous chunks and turns each into a wall block or an
	/// empty pit, chosen per chunk by the WALL_EMPTY_RATIO weight: 0 wall, 1 pit, 2 pit with
	/// sub-floor.
	/// </summary>
	private void _processWorldChunks()
	{
		List<ContiguousChunk> chunks = _buildChunkList(_layerBackground, TILE_TYPES.ROOF);
		while (chunks.Count > 0)
		{
			ContiguousChunk contiguousChunk = chunks[chunks.Count - 1];
			chunks.RemoveAt(chunks.Count - 1);
			int wallType = _def.getWeight(WORLD_WEIGHT_TYPE.WALL_EMPTY_RATIO);
			switch (wallType)
			{
			case 0:
			{
				// A lone roof tile becomes a free-standing obstacle on floor instead of a wall:
				// the PILLAR_SINGLE_RATIO weight picks a pillar (0) or a single-tile prop (1),
				// each with an invisible collision entity.
				if (contiguousChunk.array.Count == 1)
				{
					{
						foreach (ContiguousPoint point in contiguousChunk.array)
						{
							switch (_def.getWeight(WORLD_WEIGHT_TYPE.PILLAR_SINGLE_RATIO))
							{
							case 0:
							{
								int pillarWeight = _def.getWeight(WORLD_WEIGHT_TYPE.PILLAR);
								_layerBackground.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.FLOOR]);
								if (point.y > 0)
								{
									// The pillar top goes on the foreground one tile above (row 7)
									// and its base on the midground (row 8), sharing one weighted
									// column so the halves match.
									_layerForeground.setTile(_data, point.x, point.y - 1, pillarWeight, 7);
								}
								_layerMidground.setTile(_data, point.x, point.y, pillarWeight, 8);
								// Pillars get a non-shoot-over collision entity, single props a
								// shoot-over one.
								_addCircularCollisionAtTile(point.x, point.y, pShootOver: false);
								break;
							}
							case 1:
							{
								int singleWeight = _def.getWeight(WORLD_WEIGHT_TYPE.SINGLE);
								_layerBackground.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.FLOOR]);
								_layerMidground.setTile(_data, point.x, point.y, singleWeight, 5);
								_addCircularCollisionAtTile(point.x, point.y, pShootOver: true);
								break;
							}
							}
						}
						// This break leaves the outer switch, so single-tile chunks never reach
						// the wall code below.
						break;
					}
				}
				// Wall tiles: background cleared, WALL placeholder on the midground and ROOF
				// placeholder on the foreground tile above, which _prettify later shapes into full
				// or half roof.
				foreach (ContiguousPoint point in contiguousChunk.array)
				{
					_layerBackground.setTile(_data, point.x, point.y, -1);
					_layerMidground.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.WALL]);
					if (point.y > 0)
					{
						_layerForeground.setTile(_data, point.x, point.y - 1, _indexes[TILE_TYPES.ROOF]);
					}
				}
				break;
			}
			case 1:
			case 2:
			{
				// Pit tiles get the EMPTY placeholder, which _buildCollision later erases while
				// writing their collision.
				foreach (ContiguousPoint point in contiguousChunk.array)
				{
					_layerBackground.setTile(_data, point.x, point.y, -1);
					_layerMidground.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.EMPTY]);
					if (wallType == 2)
					{
						_layerSubFloor.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.SUB_FLOOR]);
					}
				}
				// Runs after the whole chunk was cleared, so only pit tiles with floor directly
				// above become FLOOR_HALF, the top row of each pit; a tile below another pit tile
				// reads -1 and stays empty.
				foreach (ContiguousPoint point in contiguousChunk.array)
				{
					if (point.y > 0 && _layerBackground.getTileIndex(point.x, point.y - 1) == _indexes[TILE_TYPES.FLOOR])
					{
						_layerBackground.setTile(_data, point.x, point.y, _indexes[TILE_TYPES.FLOOR_HALF]);
					}
				}
				break;
			}
			}
			contiguousChunk.dispose();
			contiguousChunk = null;
		}
		chunks = null;
	}

	/// <summary>
	/// Derives collision for tiles that have none and applies codes written by setpieces. A
	/// midground tile without collision leaves the spawn pool and is marked unsafe; EMPTY
	/// placeholders are erased from the midground and get collision 1, other midground tiles get 0,
	/// and tiles with nothing stay -1.
	/// </summary>
	private void _buildCollision()
	{
		for (int i = 0; i < _layerMidground.height; i++)
		{
			for (int j = 0; j < _layerMidground.width; j++)
			{
				switch (_layerCollision.getTileIndex(j, i))
				{
				case -1:
				{
					if (_layerMidground.getTileIndex(j, i) != -1)
					{
						_removeExclusion(j, i, 1, 1, pRemoveSafe: true);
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
				// Code 1 from an 's' setpiece tile only needs to leave the spawn pool.
				case 1:
					_removeExclusion(j, i, 1, 1, pRemoveSafe: true);
					break;
				// Codes 5 and 6 from 'c' and 'b' setpiece tiles become invisible pillars, which
				// rewrite the code to 3 or 4; codes 3 and 4 already present are left alone.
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

	/// <summary>
	/// Swaps each placeholder for a weighted variant from the same sheet row. Each check reads the
	/// tile's current value, so this must run after every pass that compares tiles against
	/// _indexes.
	/// </summary>
	private void _prettify()
	{
		for (int i = 0; i < _data.heightInTiles; i++)
		{
			for (int j = 0; j < _data.widthInTiles; j++)
			{
				// A foreground roof with nothing above gets a half-roof edge (row 0) and one under
				// another roof tile a full roof (row 1); roofs in map row 0 are skipped and keep
				// the placeholder.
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
				// Tiles covered by any foreground art leave the spawn pool and are marked unsafe.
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
					// A floor tile without a decal gets one from row 6 when the DECAL_RATIO weight
					// comes out as 1.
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

	/// <summary>
	/// Places all entities, spending budgets derived from the reachable tile count. Trigger
	/// fixtures go on their exact tiles first, then chests, pickups, traps, shadows, the boss and
	/// enemies in that order; traps spend the enemy budget, so more traps leave fewer enemies.
	/// </summary>
	private void _placeEntities()
	{
		// Reseeds "levelgen" from the saved level seed plus 32 so entity rolls start from a fixed
		// point however many rolls the layout used.
		SolterexCloud.instance.random.setSeed("levelgen", ConstantsPlayer.instance.gameData.levelSeed + 32);
		int enemyPoints = _def.enemyPoints(_availableTiles.Count);
		int pickupPoints = _def.pickupPoints(_availableTiles.Count);
		if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.INCREASE_CHEST_ON_LEVEL))
		{
			pickupPoints *= 2;
		}
		// Shadows get half the enemy budget rounded down, fixed before traps spend any: 25 enemy
		// points give 12 shadow points, and at 5 per shadow that places three shadows (at 12, 7
		// and 2 points).
		int shadowPoints = Mathf.FloorToInt(enemyPoints * 0.5f);
		_logProcess("Available Space: " + _availableTiles.Count);
		_logProcess("ENEMY POINTS: " + enemyPoints + "\nPICKUP POINTS: " + pickupPoints);
		foreach (TriggerData trigger in _triggerTilePos("player_exit"))
		{
			_addExit(trigger, null);
		}
		foreach (TriggerData trigger in _triggerTilePos("player_custom_exit"))
		{
			// Custom exits carry an optional exit group built by the world definition; plain exits
			// pass null.
			_addExit(trigger, _data.def.buildOptionalExit());
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_priest"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_PRIEST, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_woman"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_WOMAN, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_scar"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SCAR, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_pumpkin"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_PUMPKIN, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_brawler"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_BRAWLER, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_embalmer"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_EMBALMER, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_eye"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_EYE, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_horror"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_HORROR, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_scientist"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SCIENTIST, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_skeleton_king"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SKELETON_KING, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_slime"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SLIME, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_starcreep"))
		{
			// The starcreep trigger places a rug fixture and the character on the same tile.
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_STARCREEP_RUG, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_STARCREEP, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("playerswap_succubus"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.PLAYER_SWAP_SUCCUBUS, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("parlor_hardmode"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_HARDMODE_PERMANENT, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("forge_1"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_FORGE_1, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("forge_2"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_FORGE_2, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("forge_spawn"))
		{
			ConstantsGameplay.instance.addEnemyEntityData(ENEMY_TYPE.ENEMY_WX_WARLORD_FURNACE, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data, true);
		}
		foreach (TriggerData trigger in _triggerTilePos("portal_switch"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.INTERACTIVE_PORTAL_SWITCH, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("library_candle_wall"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_WALL, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("library_candle_floor"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_FLOOR, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("library_candle_desk"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_CANDLE_DESK, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		foreach (TriggerData trigger in _triggerTilePos("library_terminal"))
		{
			ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.LIBRARY_TERMINAL, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
		if (_def.allowChests())
		{
			string chestWeightKey = "chest_world";
			_def.populateFixtureWeights();
			SolterexCloud.instance.random.startWeight(chestWeightKey);
			// CHEST_BIG weighs 200 against BOOK's 100 when books can drop, a 2:1 ratio between the
			// two for each chest trigger.
			SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.CHEST_BIG, 200.0, chestWeightKey, false);
			if (_def.hasBooksToDrop())
			{
				SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.BOOK, 100.0, chestWeightKey, false);
			}
			foreach (TriggerData trigger in _triggerTilePos("chest_spawn"))
			{
				ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>(chestWeightKey, "levelgen"), _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
			}
			SolterexCloud.instance.random.endWeight(chestWeightKey);
			chestWeightKey = null;
		}
		if (_def.allowPickups())
		{
			SolterexCloud.instance.random.startWeight("fix");
			SolterexCloud.instance.random.addWeight(FIXTURE_TYPE.CHEST_SMALL, 20.0, "fix", false);
			// Each pickup is drawn from the "fix" weights and placed on a random free tile without
			// jitter, taking that tile; the cost returned by addFixtureEntityData is subtracted
			// until the budget is spent.
			while (pickupPoints > 0)
			{
				pickupPoints -= ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>("fix", "levelgen"), _finalizeLocForEntity(_getRandomEmptyPoint(), pRandom: false), _data);
			}
			// The hardmode fixture is spawned only while hardmode progress on this save slot is 0.
			if (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.HARDMODE_ACTIVE) == 0)
			{
				_spawnFixturesFromTrigger("hardmode_spawn", FIXTURE_TYPE.INTERACTIVE_HARDMODE);
			}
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
			int trapCount = 0;
			bool hasTrapWeights = _def.populateTrapWeights();
			// Traps stop at the cap, when no trap weights were populated, or when the enemy budget
			// runs out. After each trap a roll from 0 to the trap count ends placement once it
			// exceeds half the cap: with a cap of 6 the limit is 3, so the earliest stop is after
			// the fourth trap.
			while (trapCount < _def.trapCountCap && hasTrapWeights && enemyPoints > 0)
			{
				// Traps get random pixel jitter, unlike trigger fixtures, and take their tile from
				// the pool.
				enemyPoints -= ConstantsGameplay.instance.addFixtureEntityData(SolterexCloud.instance.random.getWeight<FIXTURE_TYPE>("trap", "levelgen"), _finalizeLocForEntity(_getRandomEmptyPoint()), _data);
				trapCount++;
				if (SolterexCloud.instance.random.getRandomInt(0, trapCount, "levelgen") > Mathf.FloorToInt(_def.trapCountCap / 2))
				{
					break;
				}
			}
		}
		// _addShadow passes pRemove false, so shadows do not take tiles and several can share one.
		while (shadowPoints > 0)
		{
			_addShadow(ref shadowPoints);
		}
		// Filled before the boss, elite and regular enemy draws below, which all read weight sets.
		_def.populateEnemyWeights();
		if (_def.hasBoss())
		{
			foreach (TriggerData trigger in _triggerTilePos("boss_spawn"))
			{
				ENEMY_TYPE bossType = SolterexCloud.instance.random.getWeight<ENEMY_TYPE>("ent_boss", "levelgen");
				ConstantsGameplay.instance.addEnemyEntityData(bossType, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data, false);
			}
		}
		if (!_def.allowEnemies())
		{
			return;
		}
		Dictionary<ENEMY_TYPE, int> tCounts = new Dictionary<ENEMY_TYPE, int>();
		int tNumEnemies = 0;
		int eliteCount = _def.getWeight(WORLD_WEIGHT_TYPE.NUM_ELITES);
		if (ConstantsGameplay.instance.hasSacredType(SACRED_TYPE.EXTRA_ELITE_IN_LEVEL))
		{
			eliteCount++;
		}
		// Elites appear only when the count is positive and the slot has at least one loss or the
		// world depth flag is above 0; the sacred type adds one. Each elite also spends enemy
		// points.
		if (eliteCount > 0 && (ConstantsPlayer.instance.slotData.getProgress(SAVE_PROGRESS.LOSSES) > 0 || ConstantsPlayer.instance.gameData.getFlag(FLAG.WORLD_DEPTH) > 0))
		{
			while (eliteCount > 0 && SolterexCloud.instance.random.getWeightSize("ent_elite") > 0)
			{
				eliteCount--;
				_addEnemy("ent_elite", ref tNumEnemies, ref enemyPoints, pElite: true, tCounts);
			}
			if (eliteCount > 0)
			{
				Debug.Log("[ProceduralGenerator](_placeEntities) No more elite types available to place. Should have " + eliteCount + " more.");
			}
		}
		// Regular enemies continue until the budget is spent or every type has reached its maximum
		// and left the "ent" set.
		while (enemyPoints > 0 && SolterexCloud.instance.random.getWeightSize("ent") > 0)
		{
			_addEnemy("ent", ref tNumEnemies, ref enemyPoints, pElite: false, tCounts);
		}
	}

	/// <summary>
	/// Places one shadow on a random free tile with jitter, without taking the tile, and charges 5
	/// points.
	/// </summary>
	private void _addShadow(ref int pShadowPoints)
	{
		ConstantsGameplay.instance.addShadowEntityData(_finalizeLocForEntity(_getRandomEmptyPoint(), true, 0, 0, false), _data);
		pShadowPoints -= 5;
	}

	/// <summary>
	/// Draws a type from the named weight set, places it with jitter on a random free tile and
	/// subtracts its returned cost. When a type reaches its maximum it is removed from both "ent"
	/// and "ent_elite", so elites and regular enemies share one count per type; a maximum of -1
	/// means no limit.
	/// </summary>
	private void _addEnemy(string pWeight, ref int pNumEnemies, ref int pEnemyPoints, bool pElite, Dictionary<ENEMY_TYPE, int> pCounts)
	{
		ENEMY_TYPE enemyType = SolterexCloud.instance.random.getWeight<ENEMY_TYPE>(pWeight, "levelgen");
		pEnemyPoints -= ConstantsGameplay.instance.addEnemyEntityData(enemyType, _finalizeLocForEntity(_getRandomEmptyPoint()), _data, pElite);
		if (!pCounts.ContainsKey(enemyType))
		{
			pCounts.Add(enemyType, 0);
		}
		pCounts[enemyType]++;
		int enemyMaxCount = _def.getEnemyMaxCount(enemyType);
		if (enemyMaxCount > -1 && pCounts[enemyType] >= enemyMaxCount)
		{
			SolterexCloud.instance.random.removeWeight(enemyType, "ent");
			SolterexCloud.instance.random.removeWeight(enemyType, "ent_elite");
		}
		pNumEnemies++;
	}

	/// <summary>
	/// Exit fixture plus non-shoot-over invisible pillars on the tiles directly left and right of
	/// it.
	/// </summary>
	private void _addExit(TriggerData t, WorldPlaylistGroup pGroup)
	{
		ConstantsGameplay.instance.addFixtureEntityData(FIXTURE_TYPE.EXIT, _finalizeLocForEntity(t.tilePos, pRandom: false), _data, pGroup);
		_addCircularCollisionAtTile(t.tilePos.x - 1, t.tilePos.y, pShootOver: false);
		_addCircularCollisionAtTile(t.tilePos.x + 1, t.tilePos.y, pShootOver: false);
	}

	/// <summary>
	/// Adds one fixture of the type on each tile of the named trigger; absent triggers add nothing.
	/// </summary>
	private void _spawnFixturesFromTrigger(string tTrigger, FIXTURE_TYPE pType)
	{
		foreach (TriggerData trigger in _triggerTilePos(tTrigger))
		{
			ConstantsGameplay.instance.addFixtureEntityData(pType, _finalizeLocForEntity(trigger.tilePos, pRandom: false), _data);
		}
	}

	private int _spawnZoo(WMIntPoint pPosOnGrid)
	{
		return 0;
	}

	/// <summary>
	/// Picks a uniformly random null slot by giving each empty index weight 1, and returns -1 when
	/// the grid is full; the temporary weight set is ended on both paths.
	/// </summary>
	private int _getRandomEmptyStampIndex()
	{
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

	/// <summary>
	/// Row-major slot index pY × stampW + pX mod stampW; with stampW 4, (1, 2) gives 9. Overwrites
	/// whatever the slot held.
	/// </summary>
	private void _setStampAtXY(int pX, int pY, StampDef pStamp, ProceduralBuilderBase pBuilder)
	{
		int stampIndex = Mathf.FloorToInt(pY * pBuilder.stampW) + pX % pBuilder.stampW;
		_stamps[stampIndex] = pStamp;
	}

	private void _setStampAtIndex(int pIndex, StampDef pStamp)
	{
		_stamps[pIndex] = pStamp;
	}

	private StampDef _getStampAtXY(int pX, int pY, ProceduralBuilderBase pBuilder)
	{
		return _stamps[Mathf.FloorToInt(pY * pBuilder.stampW) + pX % pBuilder.stampW];
	}

	/// <summary>
	/// Fills every tile of the registered layer with one index.
	/// </summary>
	private void _fillLayer(MAP_LAYER pId, int pIndex)
	{
		_data.layer[pId].fillLayer(pIndex);
	}

	/// <summary>
	/// Paints one stamp with its top-left tile at (pX, pY). Each flip is rolled once per stamp with
	/// even odds, only when the stamp allows it.
	/// </summary>
	private void _doStamp(int pX, int pY, StampDef pStamp)
	{
		LayerData layerData = null;
		bool doFlipH = pStamp.flipH && SolterexCloud.instance.random.getRandomInt(0, 1, "levelgen") == 0;
		bool doFlipV = pStamp.flipV && SolterexCloud.instance.random.getRandomInt(0, 1, "levelgen") == 0;
		string cell = string.Empty;
		for (int i = 0; i < pStamp.height; i++)
		{
			for (int j = 0; j < pStamp.width; j++)
			{
				cell = pStamp.getStringAt(doFlipH ? (pStamp.width - 1 - j) : j, doFlipV ? (pStamp.height - 1 - i) : i);
				// Cell codes: "-1" leaves the tile as it was and any other value lays floor first;
				// "1" turns it to roof, and "2" to "9" turn it to roof when a roll from 0 to 10 is
				// at most the digit, so "5" does so for 6 of 11 values. Other codes stay floor.
				if (cell != "-1")
				{
					_layerBackground.setTile(_data, pX + j, pY + i, _indexes[TILE_TYPES.FLOOR]);
					switch (cell)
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
						if (SolterexCloud.instance.random.getRandomInt(0, 10, "levelgen") <= Convert.ToInt32(cell))
						{
							_layerBackground.setTile(_data, pX + j, pY + i, _indexes[TILE_TYPES.ROOF]);
						}
						break;
					}
				}
			}
		}
		// Setpieces copy a chunk of the tile sheet onto the map using unflipped stamp coordinates;
		// each source tile is the setpiece's sheet origin plus the point's offset from the chunk
		// origin.
		foreach (SetpieceDef setdef in pStamp.setdefs)
		{
			if (!pStamp.setpiece.ContainsKey(setdef.index))
			{
				continue;
			}
			WMIntPoint setpieceOrigin = pStamp.setpiece[setdef.index];
			WMIntPoint chunkOrigin = setdef.chunk.origin();
			foreach (ContiguousPoint point in setdef.chunk.array)
			{
				int tileX = pX + point.x;
				int tileY = pY + point.y;
				_layerCustomZ.setTile(_data, tileX, tileY, -1);
				// The fourth character of the cell, which must be at least four characters long,
				// picks the target layer and collision code: 'f' foreground with a custom z, 'm'
				// midground, 's', 'c' and 'b' midground with collision 1, 5 or 6, and 'd' or 'x'
				// decal.
				switch (pStamp.getStringAt(point.x, point.y)[3])
				{
				case 'f':
					// Custom z is in pixels: (stamp top row + the column's zsort value) × 32, the
					// tile size also used by _finalizeLocForEntity; pY 16 with zsort 3 gives 608.
					_layerCustomZ.setTile(_data, tileX, tileY, (pY + setdef.zsort[point.x]) * 32);
					layerData = _layerForeground;
					break;
				case 'm':
					layerData = _layerMidground;
					break;
				case 's':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, tileX, tileY, 1);
					break;
				case 'c':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, tileX, tileY, 5);
					break;
				case 'b':
					layerData = _layerMidground;
					_layerCollision.setTile(_data, tileX, tileY, 6);
					break;
				case 'd':
				case 'x':
					layerData = _layerDecal;
					break;
				}
				layerData.setTile(_data, pX + point.x, pY + point.y, setpieceOrigin.x + point.x - chunkOrigin.x, setpieceOrigin.y + point.y - chunkOrigin.y);
			}
		}
		// Trigger names pass through processTrigger, where an empty result drops the trigger;
		// positions are mirrored with the same flips as the cells.
		foreach (string key in pStamp.triggers.Keys)
		{
			string triggerName = _def.processTrigger(key);
			if (triggerName.Length <= 0)
			{
				continue;
			}
			foreach (WMIntPoint trigger in pStamp.getTriggerList(key))
			{
				_data.addTrigger(triggerName, pX + (doFlipH ? (pStamp.width - 1 - trigger.x) : trigger.x), pY + (doFlipV ? (pStamp.height - 1 - trigger.y) : trigger.y));
			}
		}
		layerData = null;
	}

	/// <summary>
	/// Adds an InvisiblePillar at the tile's bottom centre raised 8 pixels and writes collision 4
	/// for shoot-over or 3 otherwise; the shared custom-data array goes only on non-shoot-over
	/// pillars. The tile also leaves the spawn pool through _finalizeLocForEntity.
	/// </summary>
	private void _addCircularCollisionAtTile(int pX, int pY, bool pShootOver)
	{
		WMPoint pos = _finalizeLocForEntity(new WMIntPoint(pX, pY), false, 0, -8);
		_data.entity.Add(new EntityData(typeof(InvisiblePillar), pos.x, pos.y, 0, pShootOver ? null : _shootOverCustomData));
		pos = null;
		_layerCollision.setTile(_data, pX, pY, pShootOver ? 4 : 3);
	}

	/// <summary>
	/// Removes every pool entry inside the pW × pH rectangle starting at (pX, pY); scanning
	/// backwards keeps RemoveAt from skipping entries. With pRemoveSafe, only tiles still in the
	/// pool are marked unsafe. Cost grows with area times pool size.
	/// </summary>
	private void _removeExclusion(int pX, int pY, int pW = 1, int pH = 1, bool pRemoveSafe = false)
	{
		for (int i = pX; i < pX + pW; i++)
		{
			for (int j = pY; j < pY + pH; j++)
			{
				int index = _availableTiles.Count;
				while (index-- > 0)
				{
					if (_availableTiles[index].x == i && _availableTiles[index].y == j)
					{
						_availableTiles.RemoveAt(index);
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
	/// Converts a tile to a pixel position at its horizontal centre, one pixel above its bottom
	/// edge: tile (3, 2) gives (112, 95). Optional jitter adds -5 to 5 on x and -3 to 0 on y, and
	/// by default the tile leaves the spawn pool.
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

	/// <summary>
	/// Uniform pick from the pool; it does not remove the tile, callers do that through
	/// _finalizeLocForEntity.
	/// </summary>
	private WMIntPoint _getRandomEmptyPoint()
	{
		return _availableTiles[SolterexCloud.instance.random.getRandomInt(0, _availableTiles.Count - 1, "levelgen")];
	}

	private WMIntPoint _getNearbyEmptyPoint(WMPoint pPosOnGrid)
	{
		return _availableTiles[SolterexCloud.instance.random.getRandomInt(0, _availableTiles.Count - 1, "levelgen")];
	}

	/// <summary>
	/// Builds a row-major mask of tiles equal to the kind's placeholder and splits it into
	/// 4-connected chunks.
	/// </summary>
	private List<ContiguousChunk> _buildChunkList(LayerData pLayer, TILE_TYPES pSearchIndex)
	{
		List<ContiguousChunk> chunks = new List<ContiguousChunk>();
		List<bool> matches = new List<bool>();
		for (int i = 0; i < pLayer.height; i++)
		{
			for (int j = 0; j < pLayer.width; j++)
			{
				matches.Add(pLayer.getTileIndex(j, i) == _indexes[pSearchIndex]);
			}
		}
		_findChunksForIndex(matches, pLayer, chunks);
		matches = null;
		return chunks;
	}

	/// <summary>
	/// Repeats: take the first unclaimed matching cell as a seed, then grow by claiming the four
	/// neighbours of every unchecked point until a sweep adds nothing. Cells are cleared in the
	/// mask when claimed, so each tile ends in one chunk. The loop ends when no seed is found, and
	/// that final empty chunk is disposed.
	/// </summary>
	private void _findChunksForIndex(List<bool> pArray, LayerData pLayer, List<ContiguousChunk> pChunks)
	{
		bool seedFound = true;
		ContiguousChunk contiguousChunk;
		bool settled = false;
		while (seedFound)
		{
			seedFound = false;
			contiguousChunk = new ContiguousChunk();
			for (int i = 0; i < pArray.Count; i++)
			{
				if (pArray[i])
				{
					contiguousChunk.addPoint(i % pLayer.width, Mathf.FloorToInt(i / pLayer.width));
					pArray[i] = false;
					seedFound = true;
					break;
				}
			}
			settled = false;
			while (!settled)
			{
				settled = true;
				// Points added during a sweep are visited in the same sweep because Count is read
				// on each iteration.
				for (int j = 0; j < contiguousChunk.array.Count; j++)
				{
					ContiguousPoint contiguousPoint = contiguousChunk.array[j];
					if (contiguousPoint.isChecked)
					{
						continue;
					}
					if (contiguousPoint.y > 0 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 0, -1, pLayer.width))
					{
						settled = false;
					}
					if (contiguousPoint.y < pLayer.height - 1 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 0, 1, pLayer.width))
					{
						settled = false;
					}
					if (contiguousPoint.x > 0 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, -1, 0, pLayer.width))
					{
						settled = false;
					}
					if (contiguousPoint.x < pLayer.width - 1 && _checkChunkArray(contiguousChunk, contiguousPoint, pArray, 1, 0, pLayer.width))
					{
						settled = false;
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

	/// <summary>
	/// Claims the neighbour at the given offset when it still matches; callers check the map bounds
	/// first.
	/// </summary>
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

	/// <summary>
	/// Removes at most one element, the first match found scanning from the end, then returns.
	/// </summary>
	private void _removeVarsFromArray(List<string> pArray, List<string> pRemove)
	{
		int index = pArray.Count;
		while (index-- > 0)
		{
			foreach (string toRemove in pRemove)
			{
				if (toRemove == pArray[index])
				{
					pArray.RemoveAt(index);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Appends each source entry plus its "l", "r" and "s" suffixed forms, then the custom entries;
	/// "n" yields n, nl, nr, ns. Returns the same list it was given.
	/// </summary>
	private List<string> _addDirsToArray(List<string> pArray, List<string> pSource, List<string> pCustom)
	{
		foreach (string dir in pSource)
		{
			pArray.Add(dir);
			pArray.Add(dir + "l");
			pArray.Add(dir + "r");
			pArray.Add(dir + "s");
		}
		foreach (string custom in pCustom)
		{
			pArray.Add(custom);
		}
		return pArray;
	}

	/// <summary>
	/// Same row-major formula as the stamp grid index.
	/// </summary>
	private int _getFlatArrayNum(int pX, int pY, int pWidth)
	{
		return Mathf.FloorToInt(pY * pWidth) + pX % pWidth;
	}

	private void _addTriggerAtTile(string pId, int pX, int pY)
	{
		_data.addTrigger(pId, pX, pY);
	}

	/// <summary>
	/// Returns the map's live list for the name, so callers see later additions.
	/// </summary>
	private List<TriggerData> _triggerTilePos(string pTrigger)
	{
		if (!_data.trigger.ContainsKey(pTrigger))
		{
			return __safeReturnTrigger;
		}
		return _data.trigger[pTrigger];
	}

	/// <summary>
	/// True when any position of the trigger is still in the pool; absent names give false.
	/// </summary>
	private bool _triggerAvailable(string pTrigger)
	{
		foreach (WMIntPoint availableTile in _availableTiles)
		{
			foreach (TriggerData trigger in _triggerTilePos(pTrigger))
			{
				if (availableTile.equals(trigger.tilePos))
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
