using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// The game's catalogues and the current floor's shared state. The catalogues map each id to its
/// class: enemies by the type their class names in enemyType(), fixtures by the name
/// "Fixture" + the FIXTURE_TYPE in Pascal case (CHEST_BIG → FixtureChestBig), interstitials and
/// unlocks by the id their class reports. An id without a class places or builds nothing.
/// </summary>
public class ConstantsGameplay
{
	private const string _WEIGHT_ELITE_ATTACK = "elite_attack";
	private const string _WEIGHT_ELITE_BULLET = "elite_bullet";
	private const string _SEED_SESSION = "gamegen";
	
	/// <summary>
	/// How far (in tiles) the safe-point search looks around its origin, and how many tiles a safe
	/// list holds at most.
	/// </summary>
	private const int _SAFE_SEARCH_RADIUS = 8;
	private const int _SAFE_LIST_SIZE = 32;
	
	private static ConstantsGameplay _instance;
	
	private Dictionary<ENEMY_TYPE, Type> _enemyClasses;
	private Dictionary<ENEMY_TYPE, BestiaryData> _bestiary;
	private Dictionary<FIXTURE_TYPE, Type> _fixtureClasses;
	private Dictionary<INTERSTITIAL_ID, Type> _interstitialClasses;
	private List<Type> _unlockClasses;
	private Dictionary<string, int> _enemyBatches;
	
	private ProceduralMapData _mapData;
	private TileCollisionMap _collisionMap;
	
	public static ConstantsGameplay instance {
		get {
			if (_instance == null) _instance = new ConstantsGameplay();
			return _instance;
		}
	}
	
	private ConstantsGameplay()
	{
		_enemyClasses = new Dictionary<ENEMY_TYPE, Type>();
		_bestiary = new Dictionary<ENEMY_TYPE, BestiaryData>();
		_fixtureClasses = new Dictionary<FIXTURE_TYPE, Type>();
		_interstitialClasses = new Dictionary<INTERSTITIAL_ID, Type>();
		_unlockClasses = new List<Type>();
		_enemyBatches = new Dictionary<string, int>();
		
		Dictionary<string, Type> tByName = new Dictionary<string, Type>();
		
		foreach (Type tClass in typeof(ConstantsGameplay).Assembly.GetTypes()) {
			tByName[tClass.Name] = tClass;
			if (tClass.IsAbstract || tClass.IsGenericTypeDefinition) continue;
			
			if (tClass.IsSubclassOf(typeof(EnemyBase))) {
				// Only a class that names its own type claims it; subclasses that inherit
				// enemyType() are variants built by their parents.
				if (tClass.GetMethod("enemyType").DeclaringType != tClass) continue;
				// enemyType() and bestiaryData() return constants, so an unconstructed instance
				// answers them without building any display objects.
				EnemyBase tProbe = (EnemyBase)RuntimeHelpers.GetUninitializedObject(tClass);
				ENEMY_TYPE tType = tProbe.enemyType();
				if (tType == ENEMY_TYPE.NONE) continue;
				_enemyClasses[tType] = tClass;
				// Enemies without an entry (null) stay out of the bestiary.
				BestiaryData tEntry = tProbe.bestiaryData();
				if (tEntry != null) _bestiary[tType] = tEntry;
			} else if (tClass.IsSubclassOf(typeof(InterstitialData))) {
				InterstitialData tData = (InterstitialData)Activator.CreateInstance(tClass);
				_interstitialClasses[tData.id] = tClass;
			} else if (tClass.IsSubclassOf(typeof(UnlockData))) {
				_unlockClasses.Add(tClass);
			}
		}
		
		foreach (FIXTURE_TYPE tFixture in Enum.GetValues(typeof(FIXTURE_TYPE))) {
			Type tClass;
			if (tByName.TryGetValue("Fixture" + _pascalCase(tFixture.ToString()), out tClass) && tClass.IsSubclassOf(typeof(TileEntity))) {
				_fixtureClasses[tFixture] = tClass;
			}
		}
	}
	
	/// <summary>
	/// CHEST_BIG → ChestBig.
	/// </summary>
	private static string _pascalCase(string pName)
	{
		string tResult = "";
		foreach (string tPart in pName.Split('_')) {
			if (tPart.Length == 0) continue;
			tResult += tPart.Substring(0, 1).ToUpperInvariant() + tPart.Substring(1).ToLowerInvariant();
		}
		return tResult;
	}
	
	// =========================================================
	//
	// FLOOR
	//
	// =========================================================
	
	/// <summary>
	/// The World hands over each new floor once it is generated; every entity reads the collision
	/// map and the quads from here. Exits start open on every floor until a boss floor closes them.
	/// </summary>
	public void setTileAndCollision(ProceduralMapData pData, TileCollisionMap pCollision)
	{
		_mapData = pData;
		_collisionMap = pCollision;
		ConstantsEvent.instance.exitEnable();
	}
	
	public ProceduralMapData mapData { get { return _mapData; } }
	public TileCollisionMap collisionMap { get { return _collisionMap; } }
	public WorldQuadManager quadManager { get; set; }
	
	/// <summary>
	/// The floor's two blessings are kept in CLOUD.INT_SACRED_L and INT_SACRED_R.
	/// </summary>
	public bool hasSacredType(SACRED_TYPE pType)
	{
		if (pType == SACRED_TYPE.NONE) return false;
		return SolterexCloud.instance.getInt(CLOUD.INT_SACRED_L) == (int)pType || SolterexCloud.instance.getInt(CLOUD.INT_SACRED_R) == (int)pType;
	}
	
	// =========================================================
	//
	// SAFE SPAWN POINTS
	//
	// =========================================================
	
	/// <summary>
	/// The centre of the nearest safe tile to (pX, pY) that is not excluded, searching rings of
	/// tiles outward; pIncludeOrigin lets the origin's own tile count. Without a floor, or with no
	/// safe tile in reach, the point itself is returned.
	/// </summary>
	public WMPoint findSafeSpawnPoint(float pX, float pY, bool pIncludeOrigin, List<WMIntPoint> pExclusions = null)
	{
		WMIntPoint[] tList = _findSafeTiles(pX, pY, pIncludeOrigin, pExclusions, 1);
		if (tList[0].x == -1) return new WMPoint(pX, pY);
		
		return new WMPoint(tList[0].x * ProceduralMapData.TILE_SIZE + ProceduralMapData.TILE_SIZE / 2, tList[0].y * ProceduralMapData.TILE_SIZE + ProceduralMapData.TILE_SIZE / 2);
	}
	
	/// <summary>
	/// Up to _SAFE_LIST_SIZE safe tiles, nearest ring first. Unused slots hold x = -1.
	/// </summary>
	public WMIntPoint[] findSafeSpawnList(float pX, float pY, bool pIncludeOrigin, List<WMIntPoint> pExclusions = null)
	{
		return _findSafeTiles(pX, pY, pIncludeOrigin, pExclusions, _SAFE_LIST_SIZE);
	}
	
	private WMIntPoint[] _findSafeTiles(float pX, float pY, bool pIncludeOrigin, List<WMIntPoint> pExclusions, int pCount)
	{
		WMIntPoint[] tResult = new WMIntPoint[pCount];
		for (int i = 0; i < pCount; ++i) tResult[i] = new WMIntPoint(-1, -1);
		if (_mapData == null) return tResult;
		
		int tOriginX = (int)Math.Floor(pX / ProceduralMapData.TILE_SIZE);
		int tOriginY = (int)Math.Floor(pY / ProceduralMapData.TILE_SIZE);
		int tFound = 0;
		
		for (int r = pIncludeOrigin ? 0 : 1; r <= _SAFE_SEARCH_RADIUS && tFound < pCount; ++r) {
			for (int j = -r; j <= r && tFound < pCount; ++j) {
				for (int i = -r; i <= r && tFound < pCount; ++i) {
					// Only the ring at distance r; the inner tiles were taken by earlier rings.
					if (Math.Abs(i) != r && Math.Abs(j) != r) continue;
					
					int tX = tOriginX + i;
					int tY = tOriginY + j;
					if (!_mapData.isSafeTile(tX, tY)) continue;
					if (pExclusions != null && pExclusions.Exists(p => p.x == tX && p.y == tY)) continue;
					
					tResult[tFound++] = new WMIntPoint(tX, tY);
				}
			}
		}
		return tResult;
	}
	
	// =========================================================
	//
	// ENEMIES
	//
	// =========================================================
	
	public Dictionary<ENEMY_TYPE, BestiaryData> bestiary { get { return _bestiary; } }
	
	/// <summary>
	/// A new enemy of the type at (pX, pY), or null when no class names the type.
	/// </summary>
	public EnemyBase createEnemy(ENEMY_TYPE pType, float pX, float pY)
	{
		Type tClass;
		if (!_enemyClasses.TryGetValue(pType, out tClass)) return null;
		return (EnemyBase)Activator.CreateInstance(tClass, new object[] { pX, pY });
	}
	
	/// <summary>
	/// Places the enemy in the floor's entity list (elite when asked) and returns its point cost
	/// in this world. A type without a class is left out but still costs its points, so the
	/// generator's budget keeps shrinking.
	/// </summary>
	public int addEnemyEntityData(ENEMY_TYPE pType, WMPoint pLoc, ProceduralMapData pData, bool pElite)
	{
		Type tClass;
		if (_enemyClasses.TryGetValue(pType, out tClass)) {
			pData.entity.Add(new EntityData(tClass, pLoc.x, pLoc.y, pElite ? 1 : 0));
		}
		return pData.def.getEnemyPointValue(pType);
	}
	
	/// <summary>
	/// Places the fixture and returns its cost: a trap's point value in this world, 1 for any other
	/// fixture. An optional exit's playlist group reaches the fixture as its custom data
	/// ({ pGroup }).
	/// </summary>
	public int addFixtureEntityData(FIXTURE_TYPE pType, WMPoint pLoc, ProceduralMapData pData, WorldPlaylistGroup pGroup = null)
	{
		Type tClass;
		if (_fixtureClasses.TryGetValue(pType, out tClass)) {
			pData.entity.Add(new EntityData(tClass, pLoc.x, pLoc.y, 0, pGroup != null ? new object[] { pGroup } : null));
		}
		
		switch (pType) {
			case FIXTURE_TYPE.TRAP_SPIDERS:
			case FIXTURE_TYPE.TRAP_AMBUSH_FISH:
				return pData.def.getTrapPointValue(pType);
		}
		return 1;
	}
	
	/// <summary>
	/// The generator spends shadow points here, but src/ has no shadow-being entity class, so
	/// nothing is placed.
	/// </summary>
	public void addShadowEntityData(WMPoint pLoc, ProceduralMapData pData)
	{
	}
	
	public void addEliteAttackWeight(COMPONENTS_ATTACK pAttack, double pWeight)
	{
		SolterexCloud.instance.random.addWeight(pAttack, pWeight, _WEIGHT_ELITE_ATTACK);
	}
	
	public void addEliteBulletWeight(BulletProp pProp, double pWeight)
	{
		SolterexCloud.instance.random.addWeight(pProp, pWeight, _WEIGHT_ELITE_BULLET);
	}
	
	/// <summary>
	/// Gives an elite one extra attack: an attack pattern and a bullet drawn from the enemy's elite
	/// weights.
	/// </summary>
	public void buildElite(EnemyBase pEnemy)
	{
		SolterexCloud.instance.random.startWeight(_WEIGHT_ELITE_ATTACK);
		SolterexCloud.instance.random.startWeight(_WEIGHT_ELITE_BULLET);
		pEnemy.initEliteAttackWeights();
		pEnemy.initEliteBulletWeights();
		
		COMPONENTS_ATTACK tAttack = SolterexCloud.instance.random.getWeight<COMPONENTS_ATTACK>(_WEIGHT_ELITE_ATTACK, _SEED_SESSION);
		BulletProp tProp = SolterexCloud.instance.random.getWeight<BulletProp>(_WEIGHT_ELITE_BULLET, _SEED_SESSION);
		pEnemy.addComponentAttack(tAttack, pEnemy.modsAttack, tProp);
		
		SolterexCloud.instance.random.endWeight(_WEIGHT_ELITE_ATTACK);
		SolterexCloud.instance.random.endWeight(_WEIGHT_ELITE_BULLET);
	}
	
	// =========================================================
	//
	// ENEMY BATCHES
	//
	// =========================================================
	
	/// <summary>
	/// Changes the number of live enemies in a batch and reports it with BATCH_MODIFY ("id",
	/// "count"). When the count falls to 0 or below, the batch ends with BATCH_CLOSE ("id").
	/// </summary>
	public void modifyEnemyBatch(string pId, int pAmount = 1)
	{
		int tCount = getEnemyBatchCount(pId) + pAmount;
		_enemyBatches[pId] = tCount;
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.BATCH_MODIFY, "id", pId, "count", tCount));
		
		if (tCount <= 0) {
			_enemyBatches.Remove(pId);
			SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.BATCH_CLOSE, "id", pId));
		}
	}
	
	public int getEnemyBatchCount(string pId)
	{
		int tCount;
		_enemyBatches.TryGetValue(pId, out tCount);
		return tCount;
	}
	
	/// <summary>
	/// Forgets every batch when a floor is torn down.
	/// </summary>
	public void clearEnemyBatch()
	{
		_enemyBatches.Clear();
	}
	
	// =========================================================
	//
	// BUFFS
	//
	// =========================================================
	
	/// <summary>
	/// A new buff of the type; null for NONE.
	/// </summary>
	public BuffBase createBuffClass(BUFF pBuff, WMTweener pTween, float pLifetime)
	{
		switch (pBuff) {
			case BUFF.BLOOD_FURY: return new BuffBloodFury(pTween, pLifetime);
			case BUFF.BOOST_MOVE_SPEED: return new BuffBoostMoveSpeed(pTween, pLifetime);
			case BUFF.CONFUSE: return new BuffConfuse(pTween, pLifetime);
			case BUFF.DAMAGE_BOOST_THIRTY: return new BuffDamageBoostThirty(pTween, pLifetime);
			case BUFF.DIZZY: return new BuffDizzy(pTween, pLifetime);
			case BUFF.FIRE_CRASHER: return new BuffFireCrasher(pTween, pLifetime);
			case BUFF.INVINCIBLE: return new BuffInvincible(pTween, pLifetime);
			case BUFF.INVINCIBLE_ENRAGE: return new BuffInvincibleEnrage(pTween, pLifetime);
			case BUFF.REVERSE_DAMAGE: return new BuffReverseDamage(pTween, pLifetime);
			case BUFF.REVERSE_DAMAGE_ONE_HIT: return new BuffReverseDamageOneHit(pTween, pLifetime);
			case BUFF.SLOW: return new BuffSlow(pTween, pLifetime);
			case BUFF.SPEED: return new BuffSpeed(pTween, pLifetime);
			case BUFF.SPIRAL_SHOT: return new BuffSpiralShot(pTween, pLifetime);
			case BUFF.SPREAD_SHOT: return new BuffSpreadShot(pTween, pLifetime);
			case BUFF.TIME_STOP: return new BuffTimeStop(pTween, pLifetime);
			case BUFF.ZOOM_IN: return new BuffZoomIn(pTween, pLifetime);
			case BUFF.ZOOM_OUT: return new BuffZoomOut(pTween, pLifetime);
		}
		return null;
	}
	
	/// <summary>
	/// The buff a status puts on the player: confusion confuses, ice slows. The others have no
	/// player buff (NONE).
	/// </summary>
	public BUFF getBuffFromStatus(STATUS_TYPE pStatus)
	{
		switch (pStatus) {
			case STATUS_TYPE.CONFUSE: return BUFF.CONFUSE;
			case STATUS_TYPE.SLOW_ICE: return BUFF.SLOW;
		}
		return BUFF.NONE;
	}
	
	// =========================================================
	//
	// PLAYERS, STORY, UNLOCKS
	//
	// =========================================================
	
	/// <summary>
	/// The character a cosmetic plays as; NONE for anything else.
	/// </summary>
	public PLAYER_TYPE getPlayerTypeForItem(ITEM pItem)
	{
		switch (pItem) {
			case ITEM.COSMETIC_SCAR: return PLAYER_TYPE.SCAR;
			case ITEM.COSMETIC_WOMAN: return PLAYER_TYPE.SEEKER;
			case ITEM.COSMETIC_PRIEST: return PLAYER_TYPE.PRIEST;
			case ITEM.COSMETIC_BRAWLER: return PLAYER_TYPE.BRAWLER;
			case ITEM.COSMETIC_EMBALMER: return PLAYER_TYPE.EMBALMER;
			case ITEM.COSMETIC_EYE: return PLAYER_TYPE.EYE;
			case ITEM.COSMETIC_SCIENTIST: return PLAYER_TYPE.SCIENTIST;
			case ITEM.COSMETIC_SKELETON_KING: return PLAYER_TYPE.SKELETON_KING;
			case ITEM.COSMETIC_SLIME: return PLAYER_TYPE.SLIME;
			case ITEM.COSMETIC_STARCREEP: return PLAYER_TYPE.STARCREEP;
			case ITEM.COSMETIC_SUCCUBUS: return PLAYER_TYPE.SUCCUBUS;
			case ITEM.COSMETIC_PUMPKIN: return PLAYER_TYPE.PUMPKIN;
			case ITEM.COSMETIC_RED_DEMON_ASPECT_STONE: return PLAYER_TYPE.DEMON_RED;
			case ITEM.COSMETIC_BLUE_DEMON_ASPECT_STONE: return PLAYER_TYPE.DEMON_BLUE;
			case ITEM.COSMETIC_HORROR: return PLAYER_TYPE.HORROR;
		}
		return PLAYER_TYPE.NONE;
	}
	
	/// <summary>
	/// The character's own ending, or the standard outro for a character without one.
	/// </summary>
	public CUTSCENE_ID getEndCutsceneForPlayer(PLAYER_TYPE pPlayer)
	{
		switch (pPlayer) {
			case PLAYER_TYPE.SCAR: return CUTSCENE_ID.CUTSCENE_PLAYER_END_SCAR;
			case PLAYER_TYPE.SEEKER: return CUTSCENE_ID.CUTSCENE_PLAYER_END_SEEKER;
			case PLAYER_TYPE.PRIEST: return CUTSCENE_ID.CUTSCENE_PLAYER_END_PRIEST;
			case PLAYER_TYPE.BRAWLER: return CUTSCENE_ID.CUTSCENE_PLAYER_END_BRAWLER;
			case PLAYER_TYPE.EYE: return CUTSCENE_ID.CUTSCENE_PLAYER_END_EYE;
			case PLAYER_TYPE.SCIENTIST: return CUTSCENE_ID.CUTSCENE_PLAYER_END_SCIENTIST;
			case PLAYER_TYPE.SKELETON_KING: return CUTSCENE_ID.CUTSCENE_PLAYER_END_SKELETON_KING;
			case PLAYER_TYPE.STARCREEP: return CUTSCENE_ID.CUTSCENE_PLAYER_END_STARCREEP;
			case PLAYER_TYPE.PUMPKIN: return CUTSCENE_ID.CUTSCENE_PLAYER_END_PUMPKIN;
			case PLAYER_TYPE.EMBALMER: return CUTSCENE_ID.CUTSCENE_PLAYER_END_EMBALMER;
		}
		return CUTSCENE_ID.CUTSCENE_OUTRO;
	}
	
	/// <summary>
	/// A new screen for the queued id, or null for an id without one.
	/// </summary>
	public InterstitialData getInterstitial(INTERSTITIAL_ID pId)
	{
		Type tClass;
		if (!_interstitialClasses.TryGetValue(pId, out tClass)) return null;
		return (InterstitialData)Activator.CreateInstance(tClass);
	}
	
	/// <summary>
	/// Adds a fresh entry for every unlock that a class describes.
	/// </summary>
	public void populateUnlocks(Dictionary<UNLOCK, UnlockData> pUnlocks)
	{
		foreach (Type tClass in _unlockClasses) {
			UnlockData tData = (UnlockData)Activator.CreateInstance(tClass);
			if (tData.unlockType() == UNLOCK.NONE) continue;
			pUnlocks[tData.unlockType()] = tData;
		}
	}
	
	/// <summary>
	/// The item unlocks that the random-unlock fixture can still give: every ITEM_ progress flag
	/// from ITEM_BRAIN_SHADOW_HOUND_FANG to ITEM_GRIMOIRE_MEPHISTANENS_LESSER_INFERNUM that the
	/// slot has not set yet. The character organs (ITEM_GUT_CHAR_*) come from their characters.
	/// </summary>
	public void buildRandomUnlockList(DataSlot pSlot, List<SAVE_PROGRESS> pList)
	{
		for (SAVE_PROGRESS tFlag = SAVE_PROGRESS.ITEM_BRAIN_SHADOW_HOUND_FANG; tFlag <= SAVE_PROGRESS.ITEM_GRIMOIRE_MEPHISTANENS_LESSER_INFERNUM; ++tFlag) {
			if (pSlot.getProgress(tFlag) == 0) pList.Add(tFlag);
		}
	}
}
