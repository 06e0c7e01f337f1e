/*
 * Per-world level-generation setup. Subclasses fill enemy, boss and trap weights, weight matrices,
 * custom tile requirements, difficulty, visuals and optional exits through the protected hooks and
 * the _add/_set helpers, and the constructor runs those hooks after assigning defaults. The public
 * fill and populate methods then copy this setup into named weight tables on
 * SolterexCloud.instance.random, and the getters draw from those tables, mostly on the "levelgen"
 * stream. fillWeights has to run before getWeight, getStamp or the exit queries, and
 * populateEnemyWeights before anything draws from "ent", "ent_elite" or "ent_boss".
 */
using UnityEngine;
using System.Collections.Generic;

using SYMENEX;


/// <summary>
/// Pairs a boss enemy type with its relative weight in the "ent_boss" table built by
/// populateEnemyWeights.
/// </summary>
public struct BossWeight
{
	public ENEMY_TYPE boss;
	public int		  num;
		
	public BossWeight( ENEMY_TYPE pType, int pNum )
	{
		boss = pType;
		num = pNum;
	}
}
	
public class WorldDefinition
{		
	/// <summary>
	/// Prefix of the level-gen table names; fillWeights appends each WORLD_WEIGHT_TYPE name, so
	/// NUM_ELITES is drawn from "levelgen_wwt_NUM_ELITES", and the stamp tables spell the same
	/// prefix literally.
	/// </summary>
	public const string LEVEL_GEN_WEIGHT = "levelgen_wwt_";
	/// <summary>
	/// Table rebuilt by populateFixtureWeights and checked by hasBooksToDrop.
	/// </summary>
	public const string BOOK_WEIGHT = "bookweight";

	/// <summary>
	/// Used by pickupPoints, where 0.25 * 170 gives one pickup point per 42.5 tiles.
	/// </summary>
	protected const float	_DIFFICULTY_BASIC = 0.25f;
	protected const float	_DIFFICULTY_BOSS = 0.50f;
	
	protected Color       _color;
	protected SOUND		  _music;

	/// <summary>
	/// Suffixes appended to LEVEL_GEN_WEIGHT; the optional-exit table is rebuilt from
	/// _optionalExits by _fillLevelWeight.
	/// </summary>
	private const string _LEVEL_GEN_EXIT = "exittype";
	private const string _LEVEL_GEN_OPTIONAL_EXIT = "exittypeoptional";
	
	private string _filename;	
	/// <summary>
	/// Custom value weights per weight type; any type missing here gets the single value 0 with
	/// weight 100 in fillWeights.
	/// </summary>
	private Dictionary<WORLD_WEIGHT_TYPE,WeightMatrix>		_matrix;
	private Dictionary<ENEMY_TYPE, EnemyWeight> 			_enemyWeights;
	private Dictionary<FIXTURE_TYPE, FixtureWeight> 		_trapWeights;
	/// <summary>
	/// Keyed by getFlatIndex of a tile's coordinates, so indices depend on _sourceTW.
	/// </summary>
	private Dictionary<int, CustomTileReq>					_requirements;
	private string											_mapName;
	private List<WorldPlaylistGroup>						_optionalExits;
	/// <summary>
	/// SET stamps that survived exclusion in the latest fillWeights; removeSubIds searches it for
	/// stamps sharing a subId.
	/// </summary>
	private List<StampDef>									_allSetpieces;
	/// <summary>
	/// Enemies chosen for the current game by populateEnemyWeights: every eligible tier 0 type, at
	/// most one tier 2 and at most two tier 1.
	/// </summary>
	private List<EnemyWeight>								_gameWeights;
	private List<BossWeight>								_bossWeights;
	private float											_difficulty;
	private float											_extraDifficulty;
	private int												_sourceTW; // width of source file, used as baseline for custom tiles
	private int												_stampX;
	private int												_stampY;
	private SPRITE											_mapIconId;
	private Color											_mapIconColor;
	private PARTICLE_TYPE									_mapIconParticle;
	private SPRITE											_bgId;
	private SPRITE											_portalFrame;

	public WorldDefinition( string pFilename, int pFileW )
	{
		_filename = pFilename;

		_matrix = new Dictionary<WORLD_WEIGHT_TYPE, WeightMatrix>();

		_requirements = new Dictionary<int, CustomTileReq>();
		
		_enemyWeights = new Dictionary<ENEMY_TYPE, EnemyWeight>();
		
		_bossWeights = new List<BossWeight>();
		
		_trapWeights = new Dictionary<FIXTURE_TYPE, FixtureWeight>();
		
		_optionalExits = new List<WorldPlaylistGroup>();
		
		_allSetpieces = new List<StampDef>();

		_gameWeights = new List<EnemyWeight>();
		
		_stampX = 0;
		_stampY = 0;
		
		_difficulty = 0;
		_extraDifficulty = 0;

		_music = SOUND.NONE;
		
		// Default frame; subclasses change it with _setPortalFrame from their init hooks.
		_portalFrame = SPRITE.setpiece_portal_frame_library;
		
		// optional exit
		_addOptionalExit( new WorldPlaylistGroup( 100f, new CriteriaBranchDungeon(), false ).addList( WORLD_DEF.BRANCH_DUNGEON_1, 1 ) );
			
		_mapIconColor = new Color( 1f, 1f, 1f );
		_mapIconParticle = PARTICLE_TYPE.NONE;
	
		_color = new Color( 1f, 1f, 1f );
		
		_bgId = SPRITE.background_tex_w01;
		
		// calculate our baseline width for custom-defined tiles (suck)
		_sourceTW = Mathf.FloorToInt( pFileW * 0.03125f );

		// The hooks run after every default above, and after _sourceTW is set, so _addCustomReq in
		// _initCustomReqs gets correct indices. Because these are virtual calls from the base
		// constructor, they run before a subclass constructor body, so fields assigned there are
		// not yet set.
		_initWeightMatrix();
		_initCustomReqs();
		_initEnemies();
		_initBossTypes();
		_initTraps();

		// This runs after _initWeightMatrix, so through _addWeightMatrix's replace branch it
		// overrides any NUM_ELITES matrix a subclass added in that hook.
		_addWeightMatrix( WORLD_WEIGHT_TYPE.NUM_ELITES, 1, 100, 2, 5 );
	}
	
	/// <summary>
	/// Afterwards, methods reading the nulled collections throw NullReferenceException, so this has
	/// to be the last call on the instance.
	/// </summary>
	public void dispose()
	{
		_filename		  = null;
		_matrix 		  = null;
		_enemyWeights	  = null;
		_trapWeights	  = null;
		_requirements	  = null;
		_mapName		  = null;
		_optionalExits    = null;
		_gameWeights 	  = null;
	}
	
	// =========================================================
	//
	// GETS/INIT
	//
	// =========================================================

	public string		filename		{ get { return _filename; } }
	public int			stampX			{ get { return _stampX; } }
	public int			stampY			{ get { return _stampY; } }
	public SPRITE		mapIconId		{ get { return _mapIconId; } }
	public Color		mapIconColor	{ get { return _mapIconColor; } }
	public PARTICLE_TYPE mapIconParticle	{ get { return _mapIconParticle; } }
	public string		mapName			{ get { return _mapName; } }
	public Color		rayColor		{ get { return _color; } }
	public SPRITE		skyboxId		{ get { return _bgId; } }
	public float		difficulty		{ get { return _difficulty; } }
	public float		extraDifficulty	{ get { return _extraDifficulty; } }
	public SOUND		music			{ get { return _music; } }
	public SPRITE		portalFrame		{ get { return _portalFrame; } }
		
	public virtual float timeLimitMultiplier { get { return 1; } }
	public virtual bool doTimeCountdown() { return true; }
	
	protected virtual void	_initWeightMatrix() {}
	protected virtual void	_initCustomReqs() {}
	protected virtual void	_initEnemies() {}
	protected virtual void	_initTraps() {}

	public virtual float	customCameraOffset()		 { return 0; }
	/// <summary>
	/// Returns a new builder on each call.
	/// </summary>
	public virtual ProceduralBuilderBase	getBuilder() { return new ProceduralBuilderSingleFill(); }

	// builder helper functions, so I dont have to say "levelgen" everywhere
	protected void _startBuilderWeight()							 				{ SolterexCloud.instance.random.startWeight( LEVEL_GEN_WEIGHT+"builder" ); }
	/// <summary>
	/// These helpers share the "levelgen_wwt_builder" table: it must be started and filled before
	/// _getRandomBuilder draws from it on the "levelgen" stream.
	/// </summary>
	protected void _addBuilderWeight( ProceduralBuilderBase pBuilder, int pWeight )	{ SolterexCloud.instance.random.addWeight( pBuilder, pWeight, LEVEL_GEN_WEIGHT+"builder" ); }
	protected ProceduralBuilderBase _getRandomBuilder()								{ return SolterexCloud.instance.random.getWeight<ProceduralBuilderBase>( LEVEL_GEN_WEIGHT+"builder", "levelgen" ); }
	protected void _endBuilderWeight()												{ SolterexCloud.instance.random.endWeight( LEVEL_GEN_WEIGHT+"builder" ); }
	
	/// <summary>
	/// The extra difficulty defaults to 0 when omitted.
	/// </summary>
	protected void _setDifficulties( float pDifficulty, float pExtraDifficulty = 0 )
	{
		_difficulty = pDifficulty;
		_extraDifficulty = pExtraDifficulty;
	}

	public virtual bool allowChests()			 { return true; }
	public virtual bool allowPickups()			 { return true; }
	public virtual bool allowEnemies()			 { return true; }
	public virtual bool allowInteractives()		 { return true; }
	public virtual bool allowTraps() 			 { return true; }
	
	public virtual int trapCountCap			 { get { return 2; } }
	
	/// <summary>
	/// By default the ray is allowed only after the FIRST_DEATH unlock; _forceBlackLightRay
	/// bypasses this check in buildOverlayParams.
	/// </summary>
	protected virtual bool _allowBlackLightRay() { return ConstantsPlayer.instance.slotData.getUnlockStatus(UNLOCK.FIRST_DEATH)==true; }
	protected virtual bool _forceBlackLightRay() { return false; }
	public virtual bool doFogLayer()			 { return true; }
	protected virtual OVERLAY_TYPE	_overlayType() { return OVERLAY_TYPE.RANDOM; }

	// =========================================================
	//
	// MISC BULLSHIT FUNCTIONS
	//
	// =========================================================

    public bool isBossWorld()
	{
		// Same test as hasBoss: any _addBossWeight call makes this true.
		return (_bossWeights.Count>0);
	}

	protected virtual OverlayParams _buildBlackLightOverlayParam()
	{
		Color raycolor = rayColor;
		// The blue channel of the ray color is passed in the slot after red and green, under the
		// name lightmode.
		float lightmode = raycolor.b;
		
		return new OverlayParams( -999, -999, -999, -999, -999, -999, -999, -999, 0.25f, 0.25f, 0.25f, -999, -999, -999, 
		                          TINT_TYPE.CUSTOM, TINT_TYPE.SACRED_CYCLE, rayColor.r, rayColor.g, lightmode, 1, 
								  PARAM_BOOL.TRUE, PARAM_BOOL.FALSE, 1*1f, 2.5f, 1.5f, -999, -999, string.Empty, 
								  PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, 
								  -999, -999, -999, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, OVERLAY_TYPE.RAY, 
								  -999, -999, -999 );
	}
	
	protected virtual OverlayParams _buildDefaultOverlayParams()
	{
		// mask type 0 sucks
		PARAM_BOOL maskType = PARAM_BOOL.FALSE;
		
		// maskType becomes TRUE only when this levelgen draw returns 1, and it is then used as the
		// mask inversion flag.
		if( SolterexCloud.instance.random.getRandomInt( 0, 1, "levelgen" ) == 1 )
			maskType = PARAM_BOOL.TRUE;
		
		OverlayParams overlayParams;
		
		PARAM_BOOL maskinvert = maskType;
		OVERLAY_TYPE overlaytype = _overlayType();
		
		overlayParams = new OverlayParams( -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, 
		                           TINT_TYPE.SACRED_CYCLE, TINT_TYPE.NONE, -999, -999, -999, 0, 
		                           PARAM_BOOL.IGNORE, maskinvert, 0, -999, -999, -999, -999, string.Empty, 
		                           PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999, -999,
								   PARAM_BOOL.IGNORE, PARAM_BOOL.IGNORE, -999, -999, overlaytype, -999, -999, -999 );
		
		// Only FRACTAL and SMOKE get mask contrast and multiply set after construction; other
		// overlay types keep the constructor values.
		if( _overlayType() == OVERLAY_TYPE.FRACTAL )
		{
			overlayParams.maskContrast = 1.5f;
			overlayParams.maskMultiply = 1.5f; // overlaypow
		}
		else if( _overlayType() == OVERLAY_TYPE.SMOKE )
		{
			overlayParams.maskContrast = 0.85f;
			overlayParams.maskMultiply = 1.25f;
		}
		
		return overlayParams;
	}
	
	public OverlayParams buildOverlayParams()
	{
		// Probability compared against a levelgen random double below; for example, a chance of
		// 0.1 and a draw of 0.05 gives a ray.
		double rayChance = ConstantsPlayer.instance.gameData.getStatValue( CHARACTER_STAT.BLACK_LIGHT_CHANCE );
		
		// can the world even have a ray?
		bool isRay = false;
		// When the ray is not allowed, rayOnNextLevel is left set, so it carries over to a later
		// level. When the flag is true, the || short-circuits, so randomDouble is not drawn and
		// the levelgen stream advances differently.
		if( _allowBlackLightRay() )
		{
			// did end dungeon force it?
			if( OverlayManager.instance.rayOnNextLevel==true || SolterexCloud.instance.random.randomDouble( "levelgen" ) < rayChance )
			{
				OverlayManager.instance.rayOnNextLevel = false;
				isRay = true;
			}
		}
		
		// store state
		SolterexCloud.instance.setBool( CLOUD.BOOL_IS_RAY, isRay );
		
		OverlayParams overlayParams = null;
		
		// A forced ray builds ray parameters even when isRay is false, so BOOL_IS_RAY then stays
		// false.
		if( _forceBlackLightRay()==true || isRay==true )
			overlayParams = _buildBlackLightOverlayParam();
		else
			overlayParams = _buildDefaultOverlayParams();
		
		// build overlay
		overlayParams.id = "level_tint";

		return overlayParams;
	}
	
	public int enemyPoints( int inAvailableTiles )
	{
		// For example, 100 available tiles give floor(80) = 80 enemy points.
		return Mathf.FloorToInt( inAvailableTiles / 1.25f );
	}

	public int pickupPoints( int inAvailableTiles )
	{
		// 100 tiles / 42.5 = 2.35, which floors to 2 pickup points.
		return Mathf.FloorToInt( inAvailableTiles / (_DIFFICULTY_BASIC * 170) );
	}
	
	/// <summary>
	/// world defaults to baseWorld and stampWorld to world, so overriding baseWorld alone changes
	/// all three.
	/// </summary>
	public virtual WORLD_DEF world() { return baseWorld(); }
	public virtual WORLD_DEF baseWorld() { return WORLD_DEF.WORLD1; }
	public virtual WORLD_DEF stampWorld() { return world(); }
	public virtual List<string> requiredSetpieceList() { return null; }

	protected virtual void	_initBossTypes() {}
	protected void			_addBossWeight( ENEMY_TYPE pBoss, int pNum )
	{ 
		// Duplicates are kept as separate entries, and each one adds its weight to "ent_boss".
		_bossWeights.Add( new BossWeight( pBoss, pNum ) );
	}
	
	public virtual DROP_TABLE defaultBossDropTable() { return DROP_TABLE.BASIC_BOSS; }
	public virtual DROP_TABLE defaultBigChestDropTable() { return DROP_TABLE.BASIC_BIGCHEST; }
	public virtual DROP_TABLE defaultChestDropTable() { return DROP_TABLE.BASIC_CHEST; }
	public virtual DROP_TABLE defaultEliteChestDropTable() { return DROP_TABLE.BASIC_ELITECHEST; }
	
	public virtual ITEM_LIST bookList() { return ITEM_LIST.GRIMOIRE_GENERAL; }
	
	protected CustomTileReq _addCustomReq( int pTileX, int pTileY )
	{
		CustomTileReq req = new CustomTileReq();
		
		// Dictionary.Add throws ArgumentException if the same tile is added twice; the returned
		// req is configured by the caller.
		_requirements.Add( getFlatIndex( pTileX, pTileY ), req );
		
		return req;
	}
	
	protected void _addWeightMatrix( WORLD_WEIGHT_TYPE pType, params int[] pParams )
	{
		// An existing matrix is disposed before it is replaced, so the latest call for a type
		// wins.
		if( _matrix.ContainsKey( pType ) )
		{
			_matrix[pType].dispose();
			_matrix[pType] = new WeightMatrix( pParams );
		}
		else
		{
			_matrix.Add( pType, new WeightMatrix( pParams ) );
		}
	}
	
	protected void _addEnemyType( EnemyWeight pWeight )
	{
		// Adding a second weight for the same enemy type throws ArgumentException.
		_enemyWeights.Add( pWeight.enemyType, pWeight );
	}
	
	protected void _addTrapType( FixtureWeight pWeight )
	{
		// Adding a second weight for the same fixture type throws ArgumentException.
		_trapWeights.Add( pWeight.fixtureType, pWeight );
	}

	public void fillWeights()
	{
		WORLD_WEIGHT_TYPE[] matrixEnums = WMUtils.getEnumList<WORLD_WEIGHT_TYPE>();
		foreach( WORLD_WEIGHT_TYPE type in matrixEnums )
		{
			// Every WORLD_WEIGHT_TYPE table is restarted, so a type without a custom matrix always
			// draws 0 through getWeight.
			SolterexCloud.instance.random.startWeight( LEVEL_GEN_WEIGHT+type.ToString() );
			
			// do we have a custom weight?
			if( _matrix.ContainsKey( type ) )
			{
				foreach( int key in _matrix[type].weights.Keys )
					SolterexCloud.instance.random.addWeight( key, _matrix[type].weights[key], LEVEL_GEN_WEIGHT+type.ToString() );
			}
			else
				SolterexCloud.instance.random.addWeight( 0, 100, LEVEL_GEN_WEIGHT+type.ToString() );
		}
		matrixEnums = null;
		
		// stamps, load all types, each type has its own weight
		STAMP_TYPE[] stampEnums = WMUtils.getEnumList<STAMP_TYPE>();
		// One stamp table per STAMP_TYPE is restarted, so stamps from a previous fill are dropped.
		foreach( STAMP_TYPE stamp in stampEnums )
			SolterexCloud.instance.random.startWeight( "levelgen_wwt_stamp"+stamp.ToString() );
		
		// Cleared so removeSubIds only sees set stamps from this fill.
		_allSetpieces.Clear();
		
		foreach( StampDef stampDef in ConstantsLevel.instance.getStampList( stampWorld() ).Values )
		{
			// should this stamp automatically be excluded?
			if( _checkIfStampExcluded( stampDef )==true )
				continue;
			
			SolterexCloud.instance.random.addWeight( stampDef, stampDef.stampWeight, "levelgen_wwt_stamp"+stampDef.type.ToString() );
			
			if( stampDef.subId!=string.Empty)
			{
				// A custom subId table is started only while it has no entries, so later stamps
				// with the same subId add to it instead of resetting it.
				if( SolterexCloud.instance.random.getWeightSize("levelgen_wwt_stamp_custom"+stampDef.subId) < 1 )
					SolterexCloud.instance.random.startWeight( "levelgen_wwt_stamp_custom"+stampDef.subId );
			
				SolterexCloud.instance.random.addWeight( stampDef, stampDef.stampWeight, "levelgen_wwt_stamp_custom"+stampDef.subId );				
			}
			
			// Only SET stamps are tracked, which matches removeSubIds removing them from the SET
			// table alone.
			if( stampDef.type == STAMP_TYPE.SET )
				_allSetpieces.Add( stampDef );
		}
	}
	
	/// <summary>
	/// Restarts the table and adds each group whose criteria pass. A passing override group clears
	/// earlier entries and ends the loop, so with A passing, B passing with override, and C, only B
	/// remains. A group that fails its criteria is skipped, even when it has override set.
	/// </summary>
	private void _fillLevelWeight( List<WorldPlaylistGroup> pGroup, string pType )
	{
		SolterexCloud.instance.random.startWeight( LEVEL_GEN_WEIGHT+pType );
		
		for( int i=0; i<pGroup.Count; i++ )
		{
			WorldPlaylistGroup group = pGroup[i];
			
			//
			// criteria based playlists, necessary for stupid default stuff (like the darkwood/enkindled playlist swap!!1)
			if( group.criteriaPassed == true )
			{
				// override other levels, clear out the current list
				if( group.overrideOtherLevels == true )
					SolterexCloud.instance.random.startWeight( LEVEL_GEN_WEIGHT+pType );
				
				SolterexCloud.instance.random.addWeight( group, group.weight, LEVEL_GEN_WEIGHT+pType );
				
				//
				// override other playlist = completely~ skip everything else
				if( group.overrideOtherLevels == true )
					return;
			}
		}
	}
	
	// =========================================================
	//
	// ENEMY WEIGHTS
	//
	// =========================================================
	
	public int getEnemyMaxCount( ENEMY_TYPE pType )
	{
		// Returns -1 for enemy types this world never registered.
		if( _enemyWeights.ContainsKey( pType ) == false )
			return -1;
		
		return _enemyWeights[pType].maxAllowed;
	}
	
	public int getEnemyPointValue( ENEMY_TYPE pType )
	{
		if( _enemyWeights.ContainsKey( pType ) == false )
		{
			// Unregistered enemy types count 10 points.
			return 10;
		}
		
		return _enemyWeights[pType].pointValue;
	}
	
	public int getTrapPointValue( FIXTURE_TYPE pType )
	{
		if( _trapWeights.ContainsKey( pType ) == false )
		{
			// Unregistered fixture types count 5 points.
			return 5;
		}
		
		return _trapWeights[pType].pointValue;
	}
	
	// =========================================================
	
	public int getWeight( WORLD_WEIGHT_TYPE pType )
	{
		// Draws a value from the matrix table that fillWeights built for this type.
		return SolterexCloud.instance.random.getWeight<int>( LEVEL_GEN_WEIGHT+pType.ToString(), "levelgen" );
	}
	
	public StampDef getStamp( STAMP_TYPE pStamp, bool pRemove )
	{
		// An empty table for this type logs a message and returns null, so callers must handle
		// null.
		if( SolterexCloud.instance.random.getWeightSize( "levelgen_wwt_stamp"+pStamp.ToString() ) < 1 )
		{
			Debug.Log( string.Format( "[WorldDefinition](getStamp) No available stamps of type '{0}'"
			                         , pStamp.ToString()
			                         )
			         );
			return null;
		}
		
		StampDef stamp = SolterexCloud.instance.random.getWeight<StampDef>( "levelgen_wwt_stamp"+pStamp.ToString(), "levelgen" );
		
		// Removing takes the stamp out of its type table and, through removeSubIds, ends its subId
		// table and drops same-subId set stamps; an empty subId skips that second step.
		if( pRemove == true )
		{
			SolterexCloud.instance.random.removeWeight( stamp, "levelgen_wwt_stamp"+pStamp.ToString() );
			
			// remove by subid if it has one
			removeSubIds( stamp.subId );
		}
		
		return stamp;
	}
		
	public bool hasStampById( string pStampId, string pSubIdSearch )
	{
		return ( getStampById( pStampId, pSubIdSearch, false ) != null );
	}
	
	/// <summary>
	/// A stamp found by id is returned as is, and pRemove is ignored for it. Otherwise a non-empty
	/// subId search draws from that subId's table and, with pRemove, retires the whole group. An
	/// empty search logs a message and returns null.
	/// </summary>
	public StampDef getStampById( string pStampId, string pSubIdSearch, bool pRemove )
	{
		// check if it's always included
		StampDef stampDef =  ConstantsLevel.instance.getStamp( stampWorld(), pStampId );
		
		if( stampDef != null )
			return stampDef ;
		
		// its not, so check sub id
		
		if( pSubIdSearch != string.Empty )
		{
			// check if the weights even exist
			if( SolterexCloud.instance.random.getWeightSize( "levelgen_wwt_stamp_custom"+pSubIdSearch ) > 0 )
			{
				StampDef returnStamp = SolterexCloud.instance.random.getWeight<StampDef>( "levelgen_wwt_stamp_custom"+pSubIdSearch, "levelgen" );

				if( pRemove==true ) removeSubIds( pSubIdSearch );
				
				return returnStamp;
			}
			else
				return null;
		}
		
		// nope, 
		Debug.Log( string.Format( "[WorldDefinition](getStampById) No stamp named '{0}' present in world. Returning null."
		                         , pStampId
		                         )
		         );
		return null;
	}
	
	/// <summary>
	/// Returns early on an empty subId so the table named by the bare prefix is never ended.
	/// </summary>
	public void removeSubIds( string pSubId )
	{
		if( pSubId == string.Empty )
			return;
		
		SolterexCloud.instance.random.endWeight( "levelgen_wwt_stamp_custom"+pSubId );

		// Matches are collected first, because removing from _allSetpieces while enumerating it
		// would throw InvalidOperationException.
		List<StampDef> removeAfterIteration = new List<StampDef>();
		
		foreach( StampDef removeDef in _allSetpieces )
		{
			if( removeDef.subId == pSubId )
			{					
				removeAfterIteration.Add( removeDef );
			}
		}
		
		foreach( StampDef removeNow in removeAfterIteration )
		{
			// Only the SET table is cleaned here; stamps of other types that share the subId stay
			// in their type tables.
			SolterexCloud.instance.random.removeWeight( removeNow, "levelgen_wwt_stamp"+STAMP_TYPE.SET.ToString() );
			_allSetpieces.Remove( removeNow );
		}
		removeAfterIteration = null;
	}
	
	public bool checkStamp( STAMP_TYPE pStamp )
	{
		return ( SolterexCloud.instance.random.getWeightSize( "levelgen_wwt_stamp"+pStamp.ToString() ) > 0 );
	}
	
	// =========================================================
	//
	// WEIGHTS - ENEMY/TRAP
	//
	// =========================================================
	
	public List<EnemyWeight> getGameWeights() { return _gameWeights; }
	
	public void populateEnemyWeights()
	{
        // The boss table is rebuilt on every call from _bossWeights.
        SolterexCloud.instance.random.startWeight( "ent_boss" );

        for( int i=0; i<_bossWeights.Count; i++ )
            SolterexCloud.instance.random.addWeight( _bossWeights[i].boss, _bossWeights[i].num, "ent_boss" );
				
		_gameWeights.Clear();
		List<EnemyWeight> mediumEnt = new List<EnemyWeight>();
		List<EnemyWeight> largeEnt = new List<EnemyWeight>();
		foreach( ENEMY_TYPE key in _enemyWeights.Keys )
		{
			// Types above the current desecration level are skipped before tiering.
			if( _enemyWeights[key].minDesecrationLevel <= ConstantsPlayer.instance.gameData.desecration )
			{
				switch( _enemyWeights[key].tier )
				{
					case 0:
						_gameWeights.Add( _enemyWeights[key] );
						break;
					case 1:
						{
							mediumEnt.Add( _enemyWeights[key] );
						}
						break;
					case 2:
						largeEnt.Add( _enemyWeights[key] );
						break;
					default:
						// Tiers other than 0 to 2 are logged and left out.
						Debug.Log( string.Format( "[WorldDefinition](populateEnemyGameWeights) Unhandled tier {0} for type \"{1}\""
							, _enemyWeights[key].tier
							, key.ToString()
							)
						);
						break;
				}
			}
		}
		
		// Seeding from levelSeed + 16 makes the tier 1 and tier 2 picks repeat for the same level
		// seed without consuming the levelgen stream.
		SolterexCloud.instance.random.setSeed( "game_pick_enemy", ConstantsPlayer.instance.gameData.levelSeed+16 );
		if( largeEnt.Count > 0 )
		{
			// Picks exactly one random large enemy when any exist.
			_gameWeights.Add( largeEnt[ SolterexCloud.instance.random.getRandomInt( 0, largeEnt.Count-1, "game_pick_enemy" ) ] );
		}
		int mediumRand = 2;
		int whichMed = 0;
		// Picks up to two distinct medium enemies, removing each after it is picked; with three
		// candidates two are chosen, with one only that one.
		while( mediumRand > 0 && mediumEnt.Count > 0 )
		{
			mediumRand--;
			whichMed = SolterexCloud.instance.random.getRandomInt( 0, mediumEnt.Count-1, "game_pick_enemy" );
			_gameWeights.Add( mediumEnt[ whichMed ] );
			mediumEnt.RemoveAt( whichMed );
		}
		mediumEnt = null;
		largeEnt = null;
		
        // Both tables are reset before the empty check, so with no game weights they are left
        // empty.
        SolterexCloud.instance.random.startWeight( "ent" );
        SolterexCloud.instance.random.startWeight( "ent_elite" );

        if( _gameWeights.Count == 0 )
			return;
					
		// Entries are filtered by world depth against minLevel, by their required unlock, and by a
		// blacklist flag, where 0 means no flag.
		int worldDepth = ConstantsPlayer.instance.gameData.getWorldDepth( baseWorld() );
		EnemyWeight store;
		for( int i=0; i<_gameWeights.Count; i++ )
		{
			store = _gameWeights[i];
			if( store.minLevel > worldDepth )
				continue;
			
			if( ConstantsPlayer.instance.slotData.getUnlockStatus( store.requiredUnlock ) == false )
				continue;
			
			if( store.customFlagBlacklist!=0 )
				if( ConstantsPlayer.instance.gameData.getFlag( store.customFlagBlacklist ) > 0 )
					continue;

			// Elite weight is added only when positive, so "ent_elite" can stay empty while "ent"
			// has entries.
			SolterexCloud.instance.random.addWeight( store.enemyType, store.weight, "ent" );
			
			// Elite
			if( store.eliteWeight > 0 )
				SolterexCloud.instance.random.addWeight( store.enemyType, store.eliteWeight, "ent_elite" );
		}
	}

    public void populateFixtureWeights()
    {
        SolterexCloud.instance.random.startWeight( BOOK_WEIGHT );

        // Only items from bookList that have not dropped this game and whose unlock is met enter
        // the book table.
        ITEM[] options = ConstantsDrops.instance.getAllDropsForItemList( bookList() );

        ItemDef def = null;
        foreach( ITEM item in options )
        {
            def = ConstantsItems.instance.getItemDef( item );

            if( ConstantsPlayer.instance.gameData.hasItemDroppedThisGame( item ) == false &&
                ConstantsPlayer.instance.slotData.getUnlockStatus( def.unlockRequirement() ) == true )
            {
                SolterexCloud.instance.random.addWeight( item, def.weight(), BOOK_WEIGHT );
            }
        }
    }
	
    public bool hasBooksToDrop()
    {
        return ( SolterexCloud.instance.random.getWeightSize( BOOK_WEIGHT ) > 0 );
    }

    public bool hasBoss()
    {
        return ( _bossWeights.Count > 0 );
    }

	// haha, better name
	public bool populateTrapWeights()
	{
		// With no traps this returns false without restarting "trap", leaving that table as it
		// was.
		if( _trapWeights.Count == 0 )
			return false;
			
		SolterexCloud.instance.random.startWeight( "trap" );
		
		int worldDepth = ConstantsPlayer.instance.gameData.getWorldDepth( baseWorld() );
		foreach ( FIXTURE_TYPE key in _trapWeights.Keys )
		{
			// Traps deeper than the current world depth are left out.
			if( _trapWeights[key].minLevel > worldDepth )
			{
				continue;
			}
			
			SolterexCloud.instance.random.addWeight( key, _trapWeights[key].weight, "trap" );
		}
		return true;
	}

	// =========================================================
	//
	// CUSTOM REQS
	//
	// =========================================================
	
	public void processRequirement( ProceduralMapData pData, int pOriginX, int pOriginY, int pTileX, int pTileY )
	{
		// in list?
		if( _requirements.ContainsKey( getFlatIndex( pTileX, pTileY ) ) == true )
		{
			// typical modify tile stuff
			_requirements[getFlatIndex( pTileX, pTileY )].modifyTile( pData, pOriginX, pOriginY );
		}
	}
	
	/// <summary>
	/// Row-major index: with _sourceTW 20, tile (3, 2) gives 2 * 20 + 3 = 43.
	/// </summary>
	public int getFlatIndex( int pX, int pY )
	{
		return (pY*_sourceTW) + pX;
	}
	
	public WMIntPoint get2DIndex( int pIndex )
	{
		// Inverse of getFlatIndex: 43 with width 20 gives (43 % 20, 43 / 20) = (3, 2).
		return new WMIntPoint( pIndex % _sourceTW, Mathf.FloorToInt( pIndex / _sourceTW ) );
	}
	
	protected void _setStampSize( int pX, int pY )
	{
		_stampX = pX;
		_stampY = pY;
	}
	
	public bool checkStampSize( string[,] pArray )
	{
		// Dimension 0 is compared with _stampX and dimension 1 with _stampY.
		return ( (pArray.GetLength(0) == _stampX) &&
				 (pArray.GetLength(1) == _stampY)
		       );
	}
	
	protected void _addOptionalExit( WorldPlaylistGroup pGroup )
	{
		_optionalExits.Add( pGroup );	
	}
	
	protected void _setPortalFrame( SPRITE pFrame )
	{
		_portalFrame = pFrame;
	}
	
	protected virtual bool _checkIfStampExcluded( StampDef pStamp )
	{
		// The optional-exit table is rebuilt on each call, so hasOptionalExit reflects the current
		// criteria; buildOptionalExit relies on this being run during fillWeights.
		_fillLevelWeight( _optionalExits, _LEVEL_GEN_OPTIONAL_EXIT );
		
		if( pStamp.subId == "customexit" && (hasOptionalExit() == false) )
			return true;

		if( pStamp.subId == "hardmode" )
		{
			// Hardmode stamps are excluded without the HARDMODE unlock, or while endless progress
			// is above 0.
			if( ConstantsPlayer.instance.slotData.getUnlockStatus( UNLOCK.HARDMODE ) == false ||
					ConstantsPlayer.instance.slotData.getProgress( SAVE_PROGRESS.ENDLESS_ACTIVE ) > 0 )
				return true;
		}
		
		if( pStamp.subId == "elitechest" && (ConstantsPlayer.instance.slotData.getUnlockStatus( UNLOCK.FIXTURE_CHEST_BIG ) == false) )
		{
			return true;
		}
		
		if( pStamp.subId == "item_unlock" && (ConstantsPlayer.instance.slotData.getUnlockStatus( UNLOCK.RANDOM_UNLOCKS ) == false) )
		{
			return true;
		}
	
		int absoluteDepth = ConstantsPlayer.instance.gameData.depth;
		int worldDepth = ConstantsPlayer.instance.gameData.getWorldDepth( baseWorld() );
		// A negative bound disables that check; with minWorldDepth 2 and a world depth of 1, the
		// stamp is excluded.
		if( (pStamp.minWorldDepth>=0 && worldDepth<pStamp.minWorldDepth) ||
			(pStamp.maxWorldDepth>=0 && worldDepth>pStamp.maxWorldDepth) ||
			(pStamp.minGameDepth>=0 && absoluteDepth<pStamp.minGameDepth) ||
			(pStamp.maxGameDepth>=0 && absoluteDepth>pStamp.maxGameDepth)
		  )
			return true;		
		
		return false;
	}
	
	public virtual string processTrigger( string pTriggerId )
	{
		// The default passes trigger ids through unchanged.
		return pTriggerId;
	}
	
	protected void _setMapIcon( SPRITE pMapIcon )
	{
		// Shorthand for white with no particle.
		_setMapIcon( pMapIcon, new Color(1f, 1f, 1f), PARTICLE_TYPE.NONE );
	}

	protected void _setMapIcon( SPRITE pMapIcon, Color pColor, PARTICLE_TYPE pParticle )
	{
		_mapIconId = pMapIcon;
		_mapIconColor = pColor;
		_mapIconParticle = pParticle;
	}

	protected void _setMapName( string pName )
	{
		_mapName = pName;
	}
	
	public WorldPlaylistGroup buildOptionalExit()
	{
		// Returns null when no optional-exit group passed its criteria; otherwise it draws on the
		// "gamegen" stream instead of "levelgen".
		if (!hasOptionalExit()) {
			return null;
		}
		return _findExitForType( _LEVEL_GEN_OPTIONAL_EXIT );
	}

	public bool hasExit()
	{
		// Checks whether the required-exit table has any entries.
		return ( SolterexCloud.instance.random.getWeightSize( LEVEL_GEN_WEIGHT+_LEVEL_GEN_EXIT ) > 0 );
	}
	
	public bool hasOptionalExit()
	{
		return ( SolterexCloud.instance.random.getWeightSize( LEVEL_GEN_WEIGHT+_LEVEL_GEN_OPTIONAL_EXIT ) > 0 );
	}
	
	private WorldPlaylistGroup _findExitForType( string pType )
	{
		return SolterexCloud.instance.random.getWeight<WorldPlaylistGroup>( LEVEL_GEN_WEIGHT+pType, "gamegen" );
	}
	
	protected void _setSkybox( SPRITE pSkybox )
	{
		_bgId = pSkybox;
	}
}

/// <summary>
/// Weighted list of follow-on worlds, optionally gated by a criteria check; an override group
/// becomes the only candidate in _fillLevelWeight.
/// </summary>
public class WorldPlaylistGroup
{
	private List<WorldPlaylistItem> _list;
	
	private float _weight;
	
	private bool _override;
	
	private CriteriaBase _criteria;
	
	public WorldPlaylistGroup( float pWeight, CriteriaBase pCriteria = null, bool pOverride = false )
	{
		_list = new List<WorldPlaylistItem>();
		
		_weight = pWeight;
		
		_criteria = pCriteria;
		
		_override = pOverride;
	}
	
	public List<WorldPlaylistItem>	list { get { return _list; } }
	public float					weight { get { return _weight; } }
	public bool						criteriaPassed
									{
										get
										{
											// A null criteria always passes.
											if( _criteria == null )
												return true;
											else
												return _criteria.criteriaPassed();
										}
									}
	
	public bool						overrideOtherLevels { get { return _override; } }
	
	/// <summary>
	/// Returns this so calls can be chained, as the constructor does with the default optional
	/// exit.
	/// </summary>
	public WorldPlaylistGroup addList( WORLD_DEF pWorld, int pNum )
	{
		_list.Add( new WorldPlaylistItem( pWorld, pNum ) );
		return this;
	}
}

/// <summary>
/// One world entry in a playlist group, paired with an integer count.
/// </summary>
public struct WorldPlaylistItem
{
	public WORLD_DEF	world;
	public int			num;
	
	public WorldPlaylistItem( WORLD_DEF pWorld, int pNum )
	{
		world = pWorld;
		num = pNum;
	}
}
