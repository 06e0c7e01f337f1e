using UnityEngine;

/// <summary>
/// The shared bullet and laser presets that enemies, the player and the abilities fire. A preset
/// is only read when a bullet is spawned, so one instance serves every shot. Bullets are fired by
/// dispatching SPAWN_BULLET (see BulletProp) and lasers through ConstantsEvent.spawnLaser.
/// </summary>
public static class ConstantsBullet
{
	/// <summary>
	/// The player's default bullet colour, used while no player is in the world.
	/// </summary>
	private static readonly Color _PLAYER_DEFAULT = new Color(1, 0.2f, 0.6f, 1);
	/// <summary>
	/// Enemy bullets keep their sprites' own colours.
	/// </summary>
	private static readonly Color _ENEMY = new Color(1, 1, 1, 1);
	
	private static WORLD_DEF _worldDef = WORLD_DEF.NONE;
	
	// =========================================================
	//
	// ENEMY BULLETS
	//
	// =========================================================
	
	public static readonly BulletProp enemyGreenShort = new BulletPropEnemyGreenShort();
	public static readonly BulletProp enemyGreenLarge = new BulletPropEnemyGreenLarge();
	public static readonly BulletProp enemyGreenOblong = new BulletPropEnemyGreenOblong();
	public static readonly BulletProp enemyGreenPulse = new BulletPropEnemyGreenPulse();
	public static readonly BulletProp enemyGreenPulseSlow = new BulletPropEnemyGreenPulseSlow();
	public static readonly BulletProp enemyGreenSlowLong = new BulletPropEnemyGreenSlowLong();
	public static readonly BulletProp enemyGreenVeryFast = new BulletPropEnemyGreenVeryFast();
	public static readonly BulletProp enemyGreenVeryShort = new BulletPropEnemyGreenVeryShort();
	public static readonly BulletProp enemyGreenBlack = new BulletPropEnemyGreenBlack();
	public static readonly BulletProp enemyVerySlowShort = new BulletPropEnemyVerySlowShort();
	public static readonly BulletProp enemyTracer = new BulletPropTracer();
	public static readonly BulletProp enemyDagger = new BulletPropEnemyDagger();
	public static readonly BulletProp enemyFireBall = new BulletPropEnemyFireball();
	public static readonly BulletProp enemyFireCrash = new BulletPropEnemyFireCrash();
	public static readonly BulletProp enemyMissile = new BulletPropEnemyMissile();
	public static readonly BulletProp enemyMissileSlow = new BulletPropEnemyMissileSlow();
	public static readonly BulletProp enemyConfusion = new BulletPropConfusion();
	public static readonly BulletProp enemyConfusionTrack = new BulletPropConfusionTrack();
	public static readonly BulletProp enemyConfusionTrackQueen = new BulletPropConfusionTrackQueen();
	public static readonly BulletProp enemySpawnSlimeRed = new BulletPropSpawnSlimeRed();
	public static readonly BulletProp enemySpawnTrailFire = new BulletPropSpawnTrailFire();
	public static readonly BulletProp enemySpawnTrailFirePentagram = new BulletPropSpawnTrailFirePentagram();
	public static readonly BulletProp enemySpawnTrailFireSpiral = new BulletPropSpawnTrailFireSpiral();
	public static readonly BulletProp enemySpawnTrailFireTracking = new BulletPropSpawnTrailFireTracking();
	public static readonly BulletProp mortarFireBounce = new BulletPropFireMortarBounce();
	public static readonly BulletProp mortarMeteorBounce = new BulletPropMeteorMortarBounce();
	public static readonly BulletProp bubbleHugeNoSpawn = new BulletPropEnemyGreenHuge();
	public static readonly BulletProp bubbleHugeSpawnTrailSlimePoolNoGaps = new BulletPropSpawnTrailSlimePoolNoGaps();
	public static readonly BulletProp orangeExplode = new BulletPropOrangeExplode();
	public static readonly BulletProp orangeExplodeLongRange = new BulletPropOrangeExplodeLongRange();
	
	// =========================================================
	//
	// PLAYER BULLETS
	//
	// =========================================================
	
	public static readonly BulletProp playerPinkMain = new BulletPropPlayerPinkMain();
	public static readonly BulletProp playerPinkSecondary = new BulletPropPlayerPinkSecondary();
	public static readonly BulletProp playerPinkDot = new BulletPropPlayerPinkDot();
	public static readonly BulletProp playerPlague = new BulletPropPlayerPinkPlague();
	public static readonly BulletProp playerPlagueSuper = new BulletPropPlayerPinkPlagueSuper();
	public static readonly BulletProp playerPlagueDeathProc = new BulletPropPlayerPinkPlagueDeathProc();
	public static readonly BulletProp playerPlagueVirulentDeathProc = new BulletPropPlayerPinkPlagueVirulentDeathProc();
	public static readonly BulletProp playerMortar = new BulletPropPlayerMortar();
	public static readonly BulletProp playerMortarChaotic = new BulletPropPlayerMortarChaotic();
	public static readonly BulletProp playerMortarSlimePool = new BulletPropPlayerMortarSlimePool();
	public static readonly BulletProp playerMortarToxicJar = new BulletPropPlayerMortarToxicJar();
	public static readonly BulletProp playerMissile = new BulletPropPlayerMissile();
	public static readonly BulletProp playerFireball = new BulletPropPlayerFireball();
	public static readonly BulletProp playerFireCrash = new BulletPropPlayerFireCrash();
	public static readonly BulletProp playerFlameThrower = new BulletPropPlayerFlameThrower();
	public static readonly BulletProp playerFear = new BulletPropPlayerFear();
	public static readonly BulletProp playerIceSlow = new BulletPropPlayerIceSlow();
	public static readonly BulletProp playerIceRoot = new BulletPropPlayerIceRoot();
	public static readonly BulletProp playerIceRootPowerful = new BulletPropPlayerIceRootPowerful();
	public static readonly BulletProp playerKnockback = new BulletPropPlayerKnockback();
	public static readonly BulletProp playerSpiral = new BulletPropPlayerSpiral();
	public static readonly BulletProp playerBulletExplosionOnDeath = new BulletPropPlayerExplosionOnDeath();
	public static readonly BulletProp bubbleHugePlayer = new BulletPropPlayerBubbleHuge();
	public static readonly BulletProp bubbleSmallSpawnOnDeath = new BulletPropPlayerBubble();
	
	// =========================================================
	//
	// LASERS
	//
	// =========================================================
	
	public static readonly LaserProp playerLaserSmall = new LaserPropPlayerPinkSmall();
	public static readonly LaserProp playerLaserBig = new LaserPropPlayerPinkLarge();
	public static readonly LaserProp enemyLaserHuge = new LaserPropEnemyHuge();
	public static readonly LaserProp enemyLaserFastLarge = new LaserPropEnemyFastLarge();
	public static readonly LaserProp enemyLaserInstantLarge = new LaserPropEnemyInstantLarge();
	
	// =========================================================
	//
	// COLOUR
	//
	// =========================================================
	
	/// <summary>
	/// The world the bullets are fired in; NONE between runs. The World sets it on every floor.
	/// </summary>
	public static void setWorldDef(WORLD_DEF pWorldDef)
	{
		_worldDef = pWorldDef;
	}
	
	/// <summary>
	/// The tint of a bullet by what it targets: shots at enemies are the player's and take the live
	/// player's colour (the pink default while there is none); shots at the player, and harmless
	/// ones, keep their sprites' colours. pHex gives the colour as "RRGGBB" for rich text.
	/// </summary>
	public static Color getBulletColor(TARGET_TYPE pTarget, out string pHex)
	{
		Color tColor = _ENEMY;
		if (pTarget == TARGET_TYPE.ENEMY) {
			tColor = World.player != null ? World.player.bulletColor : _PLAYER_DEFAULT;
		}
		
		pHex = string.Format("{0:X2}{1:X2}{2:X2}", Mathf.RoundToInt(Mathf.Clamp01(tColor.r) * 255), Mathf.RoundToInt(Mathf.Clamp01(tColor.g) * 255), Mathf.RoundToInt(Mathf.Clamp01(tColor.b) * 255));
		return tColor;
	}
}
