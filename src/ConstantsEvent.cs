using System.IO;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The world events that entities raise. Spawns and camera calls either go to the delegates the
/// live World hands over in its _addEventListeners, or are dispatched as EVENT events on the shared
/// dispatcher for the World (and the HUD) to pick up. With no World listening, they do nothing.
/// </summary>
public class ConstantsEvent
{
	private const string _DISK_LOG_FILE = "disk_log.txt";
	
	/// <summary>
	/// Particles without a colour get mid-grey, which ParticleBase treats as "no tint".
	/// </summary>
	private static readonly Color _NO_TINT = new Color(0.5f, 0.5f, 0.5f);
	
	public delegate ParticleBase SpawnParticleDelegate(WMPoint pSource, PARTICLE_TYPE pType, float pAngle, float pX, float pY, int pNum, float pOffX, float pOffY, Color pColor, float pZ);
	public delegate List<DropResult> SpawnDropDelegate(DROP_TABLE pTable, int pIndex, bool pTrace, float pX, float pY);
	public delegate ZoomData ZoomStackDelegate(float pZoomAmount, float pRate, float pLifetime, bool pOverrideZoom);
	public delegate void InteractTextDelegate(string pString, float pX, float pY, float pOy, int pSortYMod);
	public delegate TransformFireBurst TransformBurstDelegate(Transform pTransform);
	public delegate Laser SpawnLaserDelegate(TileEntity pSource, TileEntity pTarget, TARGET_TYPE pTargets, float pDamageOverride, float pDamageMod, LaserProp pProp, bool pManaRegen, bool pAccelerating);
	
	private static ConstantsEvent _instance;
	
	private SpawnParticleDelegate _spawnParticle;
	private SpawnDropDelegate _spawnDrop;
	private ZoomStackDelegate _zoomStack;
	private InteractTextDelegate _interactText;
	private TransformBurstDelegate _transformBurst;
	private SpawnLaserDelegate _spawnLaser;
	private bool _exitsEnabled;
	
	public static ConstantsEvent instance {
		get {
			if (_instance == null) _instance = new ConstantsEvent();
			return _instance;
		}
	}
	
	private ConstantsEvent()
	{
		_exitsEnabled = true;
	}
	
	// =========================================================
	//
	// DELEGATES (set by World, cleared with null on dispose)
	//
	// =========================================================
	
	public void setSpawnParticleDelegate(SpawnParticleDelegate pParticle, SpawnDropDelegate pDrop)
	{
		_spawnParticle = pParticle;
		_spawnDrop = pDrop;
	}
	
	public void setZoomStackDelegate(ZoomStackDelegate pZoom) { _zoomStack = pZoom; }
	public void setInteractTextDelegate(InteractTextDelegate pText) { _interactText = pText; }
	public void setTransformBurstDelegate(TransformBurstDelegate pBurst) { _transformBurst = pBurst; }
	public void setSpawnLaserDelegate(SpawnLaserDelegate pLaser) { _spawnLaser = pLaser; }
	
	// =========================================================
	//
	// PARTICLES
	//
	// =========================================================
	
	/// <summary>
	/// With a source, x, y and offsetZ are offsets that follow it; without one they are a fixed
	/// point. Negative infinity as the angle asks for a random heading. Returns the first particle
	/// of the burst, or null when no World is listening.
	/// </summary>
	public ParticleBase spawnParticle(WMPoint source, PARTICLE_TYPE type, float angle = float.NegativeInfinity, int count = 1, float x = 0, float y = 0, float offsetX = 0, float offsetY = 0, float offsetZ = 0)
	{
		return spawnParticleWithColor(source, type, _NO_TINT, angle, count, x, y, offsetX, offsetY, offsetZ);
	}
	
	/// <summary>
	/// The World puts every particle on layer 0, so the layer names one particle and nothing more.
	/// </summary>
	public ParticleBase spawnParticle(WMPoint source, PARTICLE_TYPE type, float angle, LAYER layer, float x = 0, float y = 0, float offsetX = 0, float offsetY = 0, float offsetZ = 0)
	{
		return spawnParticleWithColor(source, type, _NO_TINT, angle, 1, x, y, offsetX, offsetY, offsetZ);
	}
	
	public ParticleBase spawnParticleWithColor(WMPoint source, PARTICLE_TYPE type, Color color, float angle = float.NegativeInfinity, int count = 1, float x = 0, float y = 0, float offsetX = 0, float offsetY = 0, float offsetZ = 0)
	{
		if (_spawnParticle == null) return null;
		return _spawnParticle(source, type, angle, x, y, count, offsetX, offsetY, color, offsetZ);
	}
	
	public TransformFireBurst spawnTransformBurst(Transform pTransform)
	{
		if (_transformBurst == null) return null;
		return _transformBurst(pTransform);
	}
	
	/// <summary>
	/// A glyph on the ground at the player's position plus the offset, in the player's bullet
	/// colour. A positive delay places it later.
	/// </summary>
	public void spawnGlyph(GLYPH_POWER pPower, SPRITE pBright, SPRITE pDim, float pOffsetX = 0, float pOffsetY = 0, float pDelay = 0)
	{
		if (World.player == null) return;
		
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SPAWN_GLYPH,
			"x", World.player.pos.x + pOffsetX, "y", World.player.pos.y + pOffsetY,
			"color", World.player.bulletColor,
			"b", pBright, "d", pDim, "power", pPower, "delay", pDelay));
	}
	
	// =========================================================
	//
	// ENEMIES, BOSSES, DROPS
	//
	// =========================================================
	
	/// <summary>
	/// Spawns at the nearest safe tile to (pX, pY) instead of the exact point.
	/// </summary>
	public void spawnEnemySafe(ENEMY_TYPE pEnemyType, float pX, float pY, PARTICLE_TYPE pParticleType = PARTICLE_TYPE.NONE, bool pAllowDrops = false, bool pElite = false, ParticleParams pParticleParams = null, string pBatchId = "")
	{
		WMPoint tPos = ConstantsGameplay.instance.findSafeSpawnPoint(pX, pY, true);
		spawnEnemyUnsafe(pEnemyType, tPos.x, tPos.y, pParticleType, pAllowDrops, pElite, pParticleParams, pBatchId);
	}
	
	/// <summary>
	/// Builds the enemy for the type and hands it to the World through SPAWN_ENEMY. Spawned enemies
	/// are summoned (no drop, no corpse) unless pAllowDrops is set. The particle, if any, appears
	/// at the enemy as the params describe (one, random heading, when none are given). An id joins
	/// the enemy to that batch.
	/// </summary>
	public void spawnEnemyUnsafe(ENEMY_TYPE pEnemyType, float pX, float pY, PARTICLE_TYPE pParticleType = PARTICLE_TYPE.NONE, bool pAllowDrops = false, bool pElite = false, ParticleParams pParticleParams = null, string pBatchId = "")
	{
		EnemyBase tEnemy = ConstantsGameplay.instance.createEnemy(pEnemyType, pX, pY);
		if (tEnemy == null) return;
		
		tEnemy.setSummoned(!pAllowDrops);
		if (pElite) tEnemy.specialStatusInit(1);
		if (!string.IsNullOrEmpty(pBatchId)) tEnemy.setBatchId(pBatchId);
		
		if (pParticleType != PARTICLE_TYPE.NONE) {
			if (pParticleParams == null) pParticleParams = new ParticleParams(float.NegativeInfinity, 1);
			spawnParticle(null, pParticleType, pParticleParams.angle, pParticleParams.count, pX + pParticleParams.x, pY + pParticleParams.y, pParticleParams.offsetX, pParticleParams.offsetY);
		}
		
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SPAWN_ENEMY, "enemy", tEnemy));
	}
	
	/// <summary>
	/// pShowHealth opens the boss bar; without it only the name is shown. pOffset is the camera
	/// focus offset for the intro, -1 for the default.
	/// </summary>
	public void registerBoss(EnemyBase pBoss, bool pShowHealth, float pOffset = -1)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.REGISTER_BOSS, "boss", pBoss, "health", pShowHealth, "offset", pOffset));
	}
	
	public void bossDie(EnemyBossBase pBoss)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.BOSS_DIE, "boss", pBoss));
	}
	
	/// <summary>
	/// Rolls the table and spawns the drops around (pX, pY). Returns null when nothing dropped or
	/// no World is listening.
	/// </summary>
	public List<DropResult> spawnDrop(float pX, float pY, DROP_TABLE pTable, int pIndex, bool pTrace = false)
	{
		if (_spawnDrop == null) return null;
		return _spawnDrop(pTable, pIndex, pTrace, pX, pY);
	}
	
	/// <summary>
	/// A coordinate of 0 means the player's coordinate on that axis.
	/// </summary>
	public void spawnItem(ITEM pItem, float pX, float pY)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SPAWN_ITEM, "item", pItem, "x", pX, "y", pY));
	}
	
	public void spawnPotion(POTION_TYPE pType)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SPAWN_POTION, "id", pType));
	}
	
	public Laser spawnLaser(TileEntity pSource, TileEntity pTarget, TARGET_TYPE pTargets, float pDamageOverride, float pDamageMod, LaserProp pProp, bool pManaRegen = false, bool pAccelerating = false)
	{
		if (_spawnLaser == null) return null;
		return _spawnLaser(pSource, pTarget, pTargets, pDamageOverride, pDamageMod, pProp, pManaRegen, pAccelerating);
	}
	
	/// <summary>
	/// Raises the dead enemies within pRadius of pSource.
	/// </summary>
	public void resWave(WMPoint pSource, float pRadius)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.RES_ENEMY, "source", pSource, "rad", pRadius));
	}
	
	// =========================================================
	//
	// WORLD STATE
	//
	// =========================================================
	
	/// <summary>
	/// Freezes or restores enemy time. The source and the last flag name the caster's position and
	/// a projectile clear that the World's TIME_STOP handling does not take; every caller passes
	/// false for it.
	/// </summary>
	public void timeStop(bool pEnabled, WMPoint pSource, bool pNullProjectiles)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.TIME_STOP, "enabled", pEnabled));
	}
	
	public void playerDizzy(bool pEnabled)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.PLAYER_DIZZY, "enabled", pEnabled));
	}
	
	public void setTimerAllowed(bool pAllowed)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SET_TIMER_ALLOWED, "timer", pAllowed));
	}
	
	/// <summary>
	/// Exits open unless a boss floor closed them; the boss's death opens them again. Each new
	/// floor starts open (ConstantsGameplay.setTileAndCollision).
	/// </summary>
	public bool exitsEnabled { get { return _exitsEnabled; } }
	public void exitEnable() { _exitsEnabled = true; }
	public void exitDisable() { _exitsEnabled = false; }
	
	/// <summary>
	/// After a game mode change, the world overlay (and with it the portal's colour) is rebuilt for
	/// the current floor.
	/// </summary>
	public void setPortalColor()
	{
		if (ConstantsGameplay.instance.mapData == null) return;
		OverlayManager.instance.rebuildWorldOverlay(ConstantsGameplay.instance.mapData, true);
	}
	
	public void recalcLevelDisplay()
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.RECALC_LEVEL_DISPLAY));
	}
	
	// =========================================================
	//
	// CAMERA
	//
	// =========================================================
	
	/// <summary>
	/// A shake along pAngle that fades from pAmp to 0 over pTime, swinging at pRate rad/s. A shake
	/// already running is only replaced when pOverride is set.
	/// </summary>
	public void screenShake(float pAngle, float pTime, float pAmp, float pRate, bool pOverride = false)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SHAKE_SCREEN, "angle", pAngle, "time", pTime, "amp", pAmp, "rate", pRate, "over", pOverride));
	}
	
	/// <summary>
	/// Pushes a zoom entry that multiplies the camera zoom, eased in over pRate seconds, for
	/// pLifetime seconds; below 0 it holds until doDelete is set on the entry.
	/// </summary>
	public ZoomData setZoom(float pZoom, float pRate, float pLifetime)
	{
		if (_zoomStack == null) return null;
		return _zoomStack(pZoom, pRate, pLifetime, false);
	}
	
	public void setCameraSecondaryFocus(TileEntity pEntity)
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SET_CAMERA_SECONDARY_FOCUS, "entity", pEntity));
	}
	
	public void refocusCameraInstant()
	{
		SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.REFOCUS_CAMERA_INSTANT));
	}
	
	/// <summary>
	/// The prompt shows 24 px above (pX, pY) for this frame only.
	/// </summary>
	public void setInteractText(string pText, float pX, float pY)
	{
		if (_interactText == null) return;
		_interactText(pText, pX, pY, -24, 0);
	}
	
	// =========================================================
	//
	// LOG
	//
	// =========================================================
	
	/// <summary>
	/// Appends one line to the log file in the save folder (seeds of each new floor, drop traces).
	/// </summary>
	public void writeDiskLog(string pLine)
	{
		File.AppendAllText(Path.Combine(Application.persistentDataPath, _DISK_LOG_FILE), pLine + "\n");
	}
}
