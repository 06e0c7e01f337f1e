/*
 * Defines an invisible, zero-damage carrier that seeks its target loosely at looseTrackingSpeed 10
 * for up to 1.5. Each time its distance trigger fires, every 35 of travel, it spawns a
 * CREEPER_TRAIL_FIRE enemy at its position. Walls end it, and entity collisions are off.
 */
using UnityEngine;

public class BulletPropSpawnTrailFireTracking : BulletProp
{
    public BulletPropSpawnTrailFireTracking() : base(ANIM.Bullets_invisible, ANIM.Bullets_invisible_death, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 250f;
        lifetime = 1.5f;
        damage = 0f;
        doDieOnEntityCollision = false;
        doEntityCollisions = false;
        doDieOnWallCollision = true;
        doDistanceTrigger = true;
        distanceToEvent = 35f;
        seekTarget = true;
        looseTracking = true;
        looseTrackingSpeed = 10f;
    }

    public override void runDistanceTrigger(Bullet pBullet)
    {
        ConstantsEvent instance = ConstantsEvent.instance;
        ENEMY_TYPE pEnemyType = ENEMY_TYPE.CREEPER_TRAIL_FIRE;
        float pX = pBullet.pos.x;
        float pY = pBullet.pos.y;
        PARTICLE_TYPE pParticleType = PARTICLE_TYPE.NONE;
        bool pDoParticleEvent = false;
        bool pPreEmptive = false;
        // A fresh random integer between 1 and 3 is drawn for every spawn along the path.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
