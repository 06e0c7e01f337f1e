/*
 * Defines bullet archetypes as data. BulletProp holds the tunables for a projectile's animation,
 * particles, sound, movement, lifetime, collision, seeking, tethering and chained spawns, with
 * defaults set in its constructor. Each subclass passes its animations and particles to the base
 * constructor, then reassigns only the fields that differ. Some subclasses also override trigger
 * hooks; the overrides here either do nothing or spawn an enemy type at the bullet's position.
 * Secondary bullets are not built directly: _fireBulletAngle packs a BulletInfo and raises a
 * SPAWN_BULLET event on the shared dispatcher, which carries the prop and info onward.
 */
using UnityEngine;


/// <summary>
/// Base class used to define how bullets behave.
/// 
/// When adding new variables please consider if these are core features or something that should be
/// handled by the Bullet mutators instead.
/// 
/// Situation: 
/// 
/// There is a bullet that bounces off walls and collides with enemies. There is also situation spefici projectiles
/// that explode when hitting a wall(like barrile) or later on, a projectile that bounces off a reflect shield, IE
/// a example game library item that changes the behavior of projectiles.
/// 
/// Exploding on collision should not be a new field added here, it breaks clean data organization and scalability. 
/// It should be a Bullet mutator that alters the behavior of the bullet and can be added to any projectile.
/// 
/// Unless the variable being added is a core part of how the the bullet operates, ie, constant mechanic, like 
/// being able to bounce off walls, let the Bullet do the work via mutations or new extended Bullet classes.
/// </summary>
public class BulletProp
{
    /// <summary>
    /// BulletPropEnemyMissile passes ANIM.NONE as its death animation. The trail-fire and
    /// fire-crash props use Bullets_invisible as their idle animation, so those bullets are not
    /// seen in flight.
    /// </summary>
    public ANIM animIdle;
    public ANIM animDeath;

    /// <summary>
    /// The constructor's optional arguments cover telegraph, trail and impact particles, but not
    /// chargeParticle. Every subclass here passes at most a telegraph and a trail particle, so
    /// impactParticle stays at its NONE default for all of them.
    /// </summary>
    public PARTICLE_TYPE telegraphParticle;
    public PARTICLE_TYPE trailParticle;
	public PARTICLE_TYPE chargeParticle;
    public PARTICLE_TYPE impactParticle;

    /// <summary>
    /// defaultSound starts true and overrideSound starts as NONE. Only two props here set a
    /// specific overrideSound, the bubble and the fireball. Both also lower overrideSoundGain from
    /// its default of 1, to 0.2 and 0.4.
    /// </summary>
    public bool defaultSound;
    public bool forceSound;
    public SOUND overrideSound;
    
    public float overrideSoundGain;
    public bool overrideSoundStack;

    public float scale;
    /// <summary>
    /// Defaults to 0. BulletPropEnemyFireball is the only prop here that changes it, setting it to
    /// -1.
    /// </summary>
    public int penetration;

    /// <summary>
    /// The constructor sets moveSpeedRange to 0 and never assigns lifetimeRange, which stays at the
    /// language default of 0. No subclass here changes either one.
    /// </summary>
    public float moveSpeed;
    public float moveSpeedRange;

    public float lifetime; // ued when [tetherBounceCount] is 0
    public float lifetimeRange;
    public float radius;

    public float rotationSpeed;
    public float rotation;
    /// <summary>
    /// Both default to 0. BulletPropSpawnGug and BulletPropSpawnSlimeRed are the only props with a
    /// nonzero range; each pairs rotationRange 400 with rotationSpeed 400.
    /// </summary>
    public float rotationRange;
    public float vectorRange;

    /// <summary>
    /// Both default to 1. The non-colliding spawner props set damage to 0, while the dagger, the
    /// big bubbles and the beholder bubble use 2. BulletInfo carries its own damageMod and
    /// overrideDamage for each shot alongside these values.
    /// </summary>
    public float damage;
    public float damageMod;

    /// <summary>
    /// All three flags default to true. The trail-fire props turn off both entity flags and keep
    /// doDieOnWallCollision, so wall death is the only one of the three left on for them.
    /// BulletPropEnemyFireCrash2 keeps entity collisions but turns off dying on them.
    /// </summary>
    public bool doEntityCollisions;
    public bool doDieOnEntityCollision;
    public bool doDieOnWallCollision;

    //Don't keep spawning shadows causing unnecessary load, this bullet is pretty much as specific as you can get.
    public bool hasShadow;
    public bool useOffset;
    public bool rotateToVelocity;
    public float rotationOffset;
    public float spawnDistance;
    public int immunityCount;

    public float screenShakeOnHitMagnitude;
    public float impactParticleOffsetY;
    public bool doTint;

    /// <summary>
    /// Null by default. The four confusion props each assign a one-element CONFUSE array in their
    /// constructor, so every prop instance holds its own array.
    /// </summary>
    public StatusBase[] statusInfos;

    public float delayTime;
    public bool spawnChargeUpParticles;
    public bool spawnTelegraphParticle;
    public float sinWaveRate;
    public float sinWaveOffset;
    public bool randomizeSinWaveStart;
    /// <summary>
    /// The base constructor never assigns these, so they start false and 0. Only the two fire-crash
    /// props enable pulse damage, both with dotPulseTime 0.2.
    /// </summary>
    public bool doPulseDamage;
    public float dotPulseTime;
    public bool randomizeDeathRotation;
    public bool randomFlipXScale;
    public bool randomFlipYScale;

    // spawns specified bulletProp upon death
    public BulletProp deathProp;
    /// <summary>
    /// Two forms of death spawning appear here. BulletPropEnemyFireCrash sets this flag together
    /// with deathProp. BulletPropEnemyFireball, BulletPropSpawnGug, BulletPropSpawnSlimeRed and
    /// BulletPropSpawnInstantSlimePool set it and override runDeathTrigger to spawn an enemy type.
    /// </summary>
    public bool doDeathTrigger;
    
    // spawns specified bulletProp after travelling set distance
    public BulletProp distanceProp;
    public bool doDistanceTrigger;
    public float distanceToEvent; // distance before triggering event, reset(ing) upon event trigger if non-zero value passed.    
    public int distanceSpawnCountBeforeGap;
    public float distanceGapLength;
    public bool randomizeDistanceGapPosition;

    // spawns specified bulletProp at regular interval
    public BulletProp timedProp;
    /// <summary>
    /// No prop here sets timedProp or doTimedTrigger. The rate, count and gap fields all start at
    /// 0, while randomizeTimedGapPosition starts true.
    /// </summary>
    public bool doTimedTrigger;
    public float timedEventRate;
    public int timedSpawnCountBeforeGap;
    public float timedGapDuration;
    public bool randomizeTimedGapPosition;

    /// <summary>
    /// Two seeking styles appear here. The tracking heart and missile props set seekTarget and
    /// looseTracking, with looseTrackingSpeed 1 or 80. The lobbed spawn props seek with
    /// looseTracking off and lockInitialTargetPos on. Only the two missiles set animeMissileDelay
    /// and animeMissileRandomAngle, to 0.3 and 180.
    /// </summary>
    public bool seekTarget;
    public bool looseTracking;
    public float looseTrackingSpeed;
    public float animeMissileDelay;
    public bool lockInitialTargetPos;
    public float animeMissileRandomAngle;
    public float blindFireRange;
    public float blindFireRandomVariance;
    /// <summary>
    /// Set only by the two lobbed spawn props. They set lifetime to 0.8 and leave moveSpeed at the
    /// default 225.
    /// </summary>
    public bool useLifetimeAsSpeed;

    /// <summary>
    /// None of these are set by default. Fire is set by the fireball and both fire-crash props, and
    /// ice only by BulletPropBubbleSmallNoSpawn.
    /// </summary>
    public bool isTypeFire;
    public bool isTypePlague;
    public bool isTypeEntropy;
    public bool isTypeIce;
   

    /// <summary>
    /// Defaults to 0. Only the two lobbed spawn props change it, to -50, and both also turn on
    /// hasShadow and spawnTelegraphParticle.
    /// </summary>
    public float lobHeight;
    public float trailParticleRate;
    public bool bounceHit;

    /// <summary>
    /// Only BulletPropSpawnTrailFirePentagram turns tethering on. It sets tetherDirection 1,
    /// tetherMoveTangent, tetherAnchorParent, tetherPentagram and tetherBounceCount 1, and leaves
    /// tetherDistance and tetherGrowthRate at 0.
    /// </summary>
    public bool tether;
    public float tetherDistance;
    public float tetherGrowthRate;
    public bool tetherMoveTangent;
    public int tetherDirection;
    public bool tetherSpeedToDistance;
    public float tetherX;
    public float tetherY;
    public bool tetherAnchorParent;
    public int tetherBounceCount;
    public bool tetherPentagram;

    // initial state of the bullet
    // used for testing new `Bullet` alteration system. do not use
    // for actual game code until the flash timescale logic is
    // added to `Bullet`.
    public BULLET_STATE initState;

    /// <summary>
    /// Sets defaults for most fields. chargeParticle, lifetimeRange, delayTime,
    /// spawnChargeUpParticles, doPulseDamage and dotPulseTime are never assigned here, so they keep
    /// the language defaults: false, 0, or the enum's zero member, which need not be
    /// PARTICLE_TYPE.NONE.
    /// </summary>
    public BulletProp(ANIM pAnimIdle, ANIM pAnimDeath, PARTICLE_TYPE pTelegraphPartricle = PARTICLE_TYPE.NONE, PARTICLE_TYPE pTrailPartricle = PARTICLE_TYPE.NONE, PARTICLE_TYPE pImpactParticle = PARTICLE_TYPE.NONE)
    {
        this.animIdle = pAnimIdle;
        this.animDeath = pAnimDeath;
        this.telegraphParticle = pTelegraphPartricle;
        this.trailParticle = pTrailPartricle;
        this.impactParticle = pImpactParticle;


        // defaults
        this.defaultSound = true;
        this.doTint = true;
        this.trailParticleRate = 0.2f;

        this.overrideSound = SOUND.NONE;
        this.overrideSoundGain = 1;
        this.overrideSoundStack = true;

        this.scale = 1;
        this.penetration = 0;

        this.moveSpeed = 225;
        this.lifetime = 1;
        this.radius = 5;

        this.rotationSpeed = 0;
        this.rotation = 0;
        this.rotationRange = 0;
        this.vectorRange = 0;

        this.damage = 1;
        this.damageMod = 1;

        this.forceSound = false;

        this.doEntityCollisions = true;
        this.doDieOnEntityCollision = true;
        this.doDieOnWallCollision = true;

        this.rotateToVelocity = false;
        this.rotationOffset = 0;

        this.impactParticleOffsetY = -1;

        this.screenShakeOnHitMagnitude = 0;

        this.seekTarget = false;
        this.useLifetimeAsSpeed = false;

        this.looseTracking = false;

        this.lockInitialTargetPos = false;

        this.spawnTelegraphParticle = false;

        this.randomizeDeathRotation = true;

        this.bounceHit = true;

        this.hasShadow = false;

        this.looseTrackingSpeed = 50;

        this.blindFireRange = 90;
        this.blindFireRandomVariance = 0;
        this.animeMissileDelay = 0;
        this.animeMissileRandomAngle = 0;

        this.immunityCount = 0;
        this.useOffset = true;
        this.isTypeFire = false;
        this.isTypePlague = false;
        this.isTypeEntropy = false;
        this.isTypeIce = false;
        this.lobHeight = 0;
        this.statusInfos = null;
        this.moveSpeedRange = 0;

        this.deathProp = null;
        this.timedProp = null;
        this.distanceProp = null;

        this.doDeathTrigger = false;
        this.doTimedTrigger = false;
        this.doDistanceTrigger = false;

        this.distanceToEvent = 0f;
        this.randomizeDistanceGapPosition = true;
        this.distanceSpawnCountBeforeGap = 0;
        this.distanceGapLength = 0f;

        this.timedEventRate = 0f;
        this.timedSpawnCountBeforeGap = 0;
        this.timedGapDuration = 0f;
        this.randomizeTimedGapPosition = true;

        this.tether = false;
        this.tetherDistance = 0;
        this.tetherGrowthRate = 0;
        this.tetherMoveTangent = false;
        this.tetherDirection = 0;
        this.tetherSpeedToDistance = false;
        // Both start at float.NegativeInfinity rather than 0, a value that differs from every
        // finite coordinate, the origin included. No prop here changes them.
        this.tetherX = float.NegativeInfinity;
        this.tetherY = float.NegativeInfinity;
        this.tetherAnchorParent = false;
        this.tetherBounceCount = 0;
        this.tetherPentagram = false;

        this.randomFlipXScale = false;
        this.randomFlipYScale = false;

        this.spawnDistance = 0;
        this.sinWaveRate = 0;
        this.sinWaveOffset = 1000;

        this.randomizeSinWaveStart = false;

        this.initState = BULLET_STATE.IDLE;
    }

    /// <summary>
    /// All three hooks have empty bodies, so a subclass that does not override one gets no behavior
    /// from it. The overrides in this file read only the bullet's pos, to place the enemy they
    /// spawn.
    /// </summary>
    public virtual void runDeathTrigger(Bullet pBullet)
    {
        
    }

    /// <summary>
    /// No prop here overrides this hook.
    /// </summary>
    public virtual void runTimedTrigger(Bullet pBullet)
    {

    }


    /// <summary>
    /// Overridden only by the three trail-fire props. Each pairs it with doDistanceTrigger and a
    /// distanceToEvent of 35, or 25 for the pentagram.
    /// </summary>
    public virtual void runDistanceTrigger(Bullet pBullet)
    {

    }

    /// <summary>
    /// Builds a child BulletInfo that carries the origin bullet's source, then fires it with pProp,
    /// which may differ from this prop. The X offset is added to the origin's position, but the Y
    /// offset becomes offsetY while y is copied unchanged. For example, an origin at (100, 40) with
    /// offsets (10, 5) gives x 110, y 40 and offsetY 5. Seek and point targets are null, and scale,
    /// penetrate and regenMana take the BulletInfo defaults.
    /// </summary>
    protected void _fireBulletAngle(Bullet pBulletOrigin, BulletProp pProp, float pAngle, float pRelativeOriginX, float pRelativeOriginY, TARGET_TYPE pTargets, float pDamageMod = 1, float pOverrideDamage = -1, StatusBase[] pStatusInfos = null)
    {
        BulletInfo info = new BulletInfo(pBulletOrigin.info.source, pAngle, pBulletOrigin.pos.x + pRelativeOriginX, pBulletOrigin.pos.y, pRelativeOriginY, pTargets, pDamageMod, pOverrideDamage, null, null, pStatusInfos);
        _fireBulletManual(pProp, info);
    }

    /// <summary>
    /// Hands the prop and info to whatever listens for EVENT.SPAWN_BULLET on the SolterexCloud
    /// dispatcher. The actual spawning happens in that listener, not here.
    /// </summary>
    private void _fireBulletManual(BulletProp pProp, BulletInfo pInfo) {
        SolterexCloud.instance.dispatcher.dispatchEvent(WMEvent.EventWithKeysAndObjects(EVENT.SPAWN_BULLET, "prop", pProp, "info", pInfo));
    }
}

//********** BASIC

public class BulletPropBubbleSmallNoSpawn : BulletProp
{
    /// <summary>
    /// Shares its animations, radius, speed and lifetime with BulletPropEnemyGreenHugeBeholder. It
    /// differs in doing damage 1 instead of 2, being flagged as ice and having its own sound at
    /// gain 0.2.
    /// </summary>
    public BulletPropBubbleSmallNoSpawn() : base(ANIM.Bullets_bullet_bubble_small_idle, ANIM.Bullets_bullet_bubble_small_die)
    {
        this.damage = 1;
        this.radius = 8;
        this.moveSpeed = 32;
        this.lifetime = 5;

        this.isTypeIce = true;

        this.overrideSound = SOUND.DS_SFX_WeaponBubble;
        this.overrideSoundGain = 0.2f;
    }
}

public class BulletPropConfusion : BulletProp
{
    /// <summary>
    /// A straight-flying heart. Unlike the three tracking heart props it sets no seeking, but it
    /// carries the same CONFUSE status entry as they do.
    /// </summary>
    public BulletPropConfusion() : base(ANIM.Bullets_bullet_heart, ANIM.Bullets_bullet_heart_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.HEART)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.moveSpeed = 75;
        this.lifetime = 2.5f;
        this.radius = 7;

        this.rotateToVelocity = false;
        this.rotationOffset = 0;

        this.randomizeDeathRotation = false;

        this.trailParticleRate = 0.25f;

        statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.CONFUSE, 3, 3) };
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

public class BulletPropConfusionKiss : BulletProp
{
    /// <summary>
    /// Identical to BulletPropConfusionTrack except that it sets doDeathTrigger and uses a
    /// trailParticleRate of 0.1 instead of 0.25.
    /// </summary>
    public BulletPropConfusionKiss() : base(ANIM.Bullets_bullet_heart, ANIM.Bullets_bullet_heart_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.HEART)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
		this.doDeathTrigger = true;
        this.moveSpeed = 25;
        this.lifetime = 5;
        this.radius = 7;

        this.rotateToVelocity = false;
        this.rotationOffset = 0;

        this.randomizeDeathRotation = false;

        this.trailParticleRate = 0.1f;

        this.seekTarget = true;
        this.looseTracking = true;
        this.looseTrackingSpeed = 1;

        statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.CONFUSE, 3, 3) };
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

public class BulletPropConfusionTrack : BulletProp
{
    public BulletPropConfusionTrack() : base(ANIM.Bullets_bullet_heart, ANIM.Bullets_bullet_heart_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.HEART)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.moveSpeed = 25;
        this.lifetime = 5;
        this.radius = 7;

        this.rotateToVelocity = false;
        this.rotationOffset = 0;

        this.randomizeDeathRotation = false;

        this.trailParticleRate = 0.25f;

        this.seekTarget = true;
        this.looseTracking = true;
        this.looseTrackingSpeed = 1;

        statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.CONFUSE, 3, 3) };
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

public class BulletPropConfusionTrackQueen : BulletProp
{
    /// <summary>
    /// Identical to BulletPropConfusionTrack except for moveSpeed, which is 65 instead of 25.
    /// </summary>
    public BulletPropConfusionTrackQueen() : base(ANIM.Bullets_bullet_heart, ANIM.Bullets_bullet_heart_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.HEART)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.moveSpeed = 65;
        this.lifetime = 5;
        this.radius = 7;

        this.rotateToVelocity = false;
        this.rotationOffset = 0;

        this.randomizeDeathRotation = false;

        this.trailParticleRate = 0.25f;

        this.seekTarget = true;
        this.looseTracking = true;
        this.looseTrackingSpeed = 1;

        statusInfos = new StatusBase[] { new StatusBase(STATUS_TYPE.CONFUSE, 3, 3) };
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

//********** Enemy
public class BulletPropEnemyDagger : BulletProp
{
    public BulletPropEnemyDagger() : base(ANIM.Bullets_bullet_dagger, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 650;
        this.lifetime = 1.2f;
        this.rotateToVelocity = true;

        this.damage = 2;
    }
}

public class BulletPropEnemyFireCrash : BulletProp
{
    /// <summary>
    /// First stage of a two-step chain, set through deathProp. This stage dies on entity contact;
    /// the second stage does not, and it sets no deathProp, so the chain ends after one hand-off.
    /// </summary>
    public BulletPropEnemyFireCrash() : base(ANIM.Bullets_invisible, ANIM.Bullets_bullet_fire_idle)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.doDieOnEntityCollision = true;
        this.moveSpeed = 10;
        this.lifetime = 0.11f;
        this.radius = 16;
        this.spawnDistance = 25;
        this.useOffset = false;

        this.isTypeFire = true;
        this.doPulseDamage = true;
        this.dotPulseTime = 0.2f;

        this.doDeathTrigger = true;
        // Each FireCrash instance builds its own FireCrash2, so constructing one allocates two
        // props.
        this.deathProp = new BulletPropEnemyFireCrash2();

        this.randomizeDeathRotation = false;
        this.randomFlipXScale = true;
    }
}

public class BulletPropEnemyFireCrash2 : BulletProp
{
    /// <summary>
    /// Compared with the first stage it has a smaller radius (10 against 16), twice the speed (20
    /// against 10) and a shorter spawnDistance (20 against 25).
    /// </summary>
    public BulletPropEnemyFireCrash2() : base(ANIM.Bullets_invisible, ANIM.Bullets_bullet_fire_idle)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.doDieOnEntityCollision = false;
        this.moveSpeed = 20;
        this.lifetime = 0.11f;
        this.radius = 10;
        this.spawnDistance = 20;
        this.useOffset = false;

        this.isTypeFire = true;
        this.doPulseDamage = true;
        this.dotPulseTime = 0.2f;

        this.randomizeDeathRotation = false;
        this.randomFlipXScale = true;
    }
}

public class BulletPropEnemyFireball : BulletProp
{
    public BulletPropEnemyFireball() : base(ANIM.Bullets_bullet_fireball, ANIM.Bullets_bullet_small_die)
    {
        this.rotateToVelocity = true;
        this.moveSpeed = 100;
        this.lifetime = 1.5f;
        this.penetration = -1;

        this.doDeathTrigger = true;
        this.isTypeFire = true;

        this.doEntityCollisions = true;
        this.doDeathTrigger = true;

        this.overrideSound = SOUND.DS_SFX_WeaponFireballFire;
        this.overrideSoundGain = 0.4f;

        this.bounceHit = false;
    }

    /// <summary>
    /// Spawns ENEMY_WX_HAZARD_FIRE_FIRE_DEATH at the bullet's current position with no spawn
    /// particle. The integer from getRandomInt(1, 3) is passed as the second ParticleParams
    /// argument, after negative infinity and before four zeros.
    /// </summary>
    public override void runDeathTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_FIRE_FIRE_DEATH, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}

/// <summary>
/// The green enemy props differ only in animation, speed, lifetime, spin and damage. None overrides
/// a hook, so each keeps the base collision and death defaults.
/// </summary>
public class BulletPropEnemyGreenBlack : BulletProp
{
    public BulletPropEnemyGreenBlack() : base(ANIM.Bullets_bullet_black_idle, ANIM.Bullets_bullet_black_die)
    {
        this.rotationSpeed = 400;
        this.moveSpeed = 75;
    }
}

public class BulletPropEnemyGreenHuge : BulletProp
{
    public BulletPropEnemyGreenHuge() : base(ANIM.Bullets_bullet_bubble_big_idle, ANIM.Bullets_bullet_bubble_big_death)
    {
        this.damage = 2;
        this.radius = 10;
        this.moveSpeed = 25;
        this.lifetime = 5;
    }
}

public class BulletPropEnemyGreenHugeBeholder : BulletProp
{
    public BulletPropEnemyGreenHugeBeholder() : base(ANIM.Bullets_bullet_bubble_small_idle, ANIM.Bullets_bullet_bubble_small_die)
    {
        this.damage = 2;
        this.radius = 8;
        this.moveSpeed = 32;
        this.lifetime = 5;
    }
}

public class BulletPropEnemyGreenLarge : BulletProp
{
    public BulletPropEnemyGreenLarge() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 100;
        this.lifetime = 3;
    }
}

public class BulletPropEnemyGreenOblong : BulletProp
{
    public BulletPropEnemyGreenOblong() : base(ANIM.Bullets_bullet_oblong, ANIM.Bullets_bullet_oblong_die)
    {
        this.moveSpeed = 125;
        this.rotationSpeed = 550;
        this.lifetime = 5;
    }
}

public class BulletPropEnemyGreenPulse : BulletProp
{
    public BulletPropEnemyGreenPulse() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 150;
        this.lifetime = 3;
    }
}

public class BulletPropEnemyGreenPulseSlow : BulletProp
{
    public BulletPropEnemyGreenPulseSlow() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 70;
        this.lifetime = 5;
    }
}

public class BulletPropEnemyGreenShort : BulletProp
{
    public BulletPropEnemyGreenShort() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 100;
        this.lifetime = 2.5f;
    }
}

public class BulletPropEnemyGreenSlowLong : BulletProp
{
    public BulletPropEnemyGreenSlowLong() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 30;
        this.lifetime = 30;
    }
}

public class BulletPropEnemyGreenVeryFast : BulletProp
{
    public BulletPropEnemyGreenVeryFast() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 750;
        this.lifetime = 2;
    }
}

public class BulletPropEnemyGreenVeryShort : BulletProp
{
    public BulletPropEnemyGreenVeryShort() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 50;
        this.lifetime = 0.5f;
    }
}

public class BulletPropEnemyMissile : BulletProp
{
    /// <summary>
    /// A seeking dagger with loose tracking at 80 and lockInitialTargetPos set. It leaves a small
    /// pink trail every 0.15 and has no death animation.
    /// </summary>
    public BulletPropEnemyMissile() : base(ANIM.Bullets_bullet_dagger, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.PINK_SQUARE_SMALL)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.doDeathTrigger = true;
        this.moveSpeed = 260;
        this.lifetime = 2;
        this.radius = 5;

        this.rotateToVelocity = true;
		this.rotationOffset = 0;

        this.trailParticleRate = 0.15f;

        this.seekTarget = true;
        this.looseTracking = true;
        this.looseTrackingSpeed = 80;

        this.animeMissileDelay = 0.3f;
        this.animeMissileRandomAngle = 180;

        this.lockInitialTargetPos = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

public class BulletPropEnemyMissileSlow : BulletProp
{
    /// <summary>
    /// A slower, longer-lived copy of BulletPropEnemyMissile: moveSpeed drops from 260 to 200 and
    /// lifetime rises from 2 to 8. Every other setting matches.
    /// </summary>
    public BulletPropEnemyMissileSlow() : base(ANIM.Bullets_bullet_dagger, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.PINK_SQUARE_SMALL)
    {
        this.rotationSpeed = 0;
        this.doEntityCollisions = true;
        this.doDeathTrigger = true;
        this.moveSpeed = 200;
        this.lifetime = 8;
        this.radius = 5;

        this.rotateToVelocity = true;
        this.rotationOffset = 0;

        this.trailParticleRate = 0.15f;

        this.seekTarget = true;
        this.looseTracking = true;
        this.looseTrackingSpeed = 80;

        this.animeMissileDelay = 0.3f;
        this.animeMissileRandomAngle = 180;

        this.lockInitialTargetPos = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}

public class BulletPropSpawnGug : BulletProp
{
    /// <summary>
    /// A lobbed spawner with lobHeight -50, a shadow, a green ground-target telegraph and no entity
    /// collisions. It seeks with lockInitialTargetPos set and uses its 0.8 lifetime as speed.
    /// </summary>
    public BulletPropSpawnGug() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN)
    {
        this.rotationSpeed = 400;
        this.rotationRange = 400;

        this.useLifetimeAsSpeed = true;
        this.lifetime = 0.8f;
        this.radius = 20;

        this.rotationOffset = 0;

        this.doEntityCollisions = false;
        this.doDeathTrigger = true;

        this.lobHeight = -50;

        this.seekTarget = true;
        this.looseTracking = false;

        this.lockInitialTargetPos = true;

        this.blindFireRange = 90;
        this.blindFireRandomVariance = 0;

        this.spawnTelegraphParticle = true;

        this.hasShadow = true;
        this.doDeathTrigger = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        // Follows the same pattern as the fireball hook, but passes PARTICLE_TYPE.SPAWN and spawns
        // ENEMY_WX_GOBLIN_BIG_DEATH.
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_GOBLIN_BIG_DEATH, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.SPAWN, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}

public class BulletPropSpawnInstantSlimePool : BulletProp
{
    /// <summary>
    /// Has moveSpeed 0 and seeks nothing, so the purple goo its death hook spawns after a lifetime
    /// of 0.01 appears at the bullet's starting position. It deals damage 0 and has no entity
    /// collisions.
    /// </summary>
    public BulletPropSpawnInstantSlimePool() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die)
    {
        this.moveSpeed = 0;
        this.lifetime = 0.01f;
        this.damage = 0;
        this.doEntityCollisions = false;

        this.doDeathTrigger = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_GOO_PURPLE_SMALL, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.SPAWN, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}

public class BulletPropSpawnSlimeRed : BulletProp
{
    /// <summary>
    /// Every setting matches BulletPropSpawnGug; only the enemy type spawned in runDeathTrigger
    /// differs.
    /// </summary>
    public BulletPropSpawnSlimeRed() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN)
    {
        this.rotationSpeed = 400;
        this.rotationRange = 400;

        this.useLifetimeAsSpeed = true;
        this.lifetime = 0.8f;
        this.radius = 20;

        this.rotationOffset = 0;

        this.doEntityCollisions = false;
        this.doDeathTrigger = true;

        this.lobHeight = -50;

        this.seekTarget = true;
        this.looseTracking = false;

        this.lockInitialTargetPos = true;

        this.blindFireRange = 90;
        this.blindFireRandomVariance = 0;

        this.spawnTelegraphParticle = true;

        this.hasShadow = true;
        this.doDeathTrigger = true;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_GOBLIN_BIG_ORANGE, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.SPAWN, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}

public class BulletPropSpawnTrailFire : BulletProp
{
    public BulletPropSpawnTrailFire() : base(ANIM.Bullets_invisible, ANIM.Bullets_invisible_death)
    {
        this.moveSpeed = 150;
        this.lifetime = 2.5f;

        this.damage = 0;
        this.doDieOnEntityCollision = false;
        this.doEntityCollisions = false;
        this.doDieOnWallCollision = true;

        this.doDistanceTrigger = true;
        this.distanceToEvent = 35;
    }

    /// <summary>
    /// Runs on each distance event. With distanceToEvent 35, a bullet that travels 140 reaches the
    /// threshold four times, provided the counter resets as the distanceToEvent note describes.
    /// </summary>
    public override void runDistanceTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_EXPLOSION_FIRE_HAZARD_DEATH_GREEN, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}

public class BulletPropSpawnTrailFirePentagram : BulletProp
{
    /// <summary>
    /// The only tethered prop, moving at 275. It spawns a hazard every 25 of distance and otherwise
    /// shares the non-colliding, wall-dying setup of the other trail-fire props.
    /// </summary>
    public BulletPropSpawnTrailFirePentagram() : base(ANIM.Bullets_invisible, ANIM.Bullets_invisible_death)
    {
        this.moveSpeed = 275;
        this.lifetime = 2.5f;

        this.damage = 0;
        this.doDieOnEntityCollision = false;
        this.doEntityCollisions = false;
        this.doDieOnWallCollision = true;

        // tether params
        this.tetherBounceCount = 1;
        this.tether = true;
        this.tetherDirection = 1;
        this.tetherMoveTangent = true;
        this.tetherAnchorParent = true;
        this.tetherPentagram = true;

        this.doDistanceTrigger = true;
        this.distanceToEvent = 25;
    }

    public override void runDistanceTrigger(Bullet pBullet)
    {
        // Unlike the other trail hooks, it passes a fixed 0 into ParticleParams instead of a
        // random value from getRandomInt(1, 3).
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_FIRE_SMALL_GREEN, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, 0, 0f, 0f, 0f, 0f), string.Empty);
    }
}

public class BulletPropSpawnTrailFireSlow : BulletProp
{
    /// <summary>
    /// Differs from BulletPropSpawnTrailFire only in moveSpeed, 100 instead of 150, and in spawning
    /// ENEMY_WX_HAZARD_FIRE_FIRE_DEATH instead of the green explosion.
    /// </summary>
    public BulletPropSpawnTrailFireSlow() : base(ANIM.Bullets_invisible, ANIM.Bullets_invisible_death)
    {
        this.moveSpeed = 100;
        this.lifetime = 2.5f;

        this.damage = 0;
        this.doDieOnEntityCollision = false;
        this.doEntityCollisions = false;
        this.doDieOnWallCollision = true;

        this.doDistanceTrigger = true;
        this.distanceToEvent = 35;
    }

    public override void runDistanceTrigger(Bullet pBullet)
    {
        int rndType = SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty);
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_FIRE_FIRE_DEATH, pBullet.pos.x, pBullet.pos.y, PARTICLE_TYPE.NONE, false, false, new ParticleParams(float.NegativeInfinity, rndType, 0f, 0f, 0f, 0f), string.Empty);
    }
}
