/*
 * Defines an invisible, zero-damage carrier that moves on a tether, with tetherGrowthRate 85 and
 * tetherMoveTangent on. Each time its distance trigger fires, it spawns a CREEPER_TRAIL_FIRE enemy
 * at its current position. It lasts up to 3 at speed 250.
 */
using UnityEngine;

public class BulletPropSpawnTrailFireSpiral : BulletProp
{
    public BulletPropSpawnTrailFireSpiral() : base(ANIM.Bullets_invisible, ANIM.Bullets_invisible_death, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 250f;
        lifetime = 3f;
        damage = 0f;
        doDieOnEntityCollision = false;
        doEntityCollisions = false;
        // doDieOnWallCollision is on, so a wall ends the carrier. Entity collisions are off, so
        // entities do not stop it.
        doDieOnWallCollision = true;
        doDistanceTrigger = true;
        // distanceToEvent is 35, the travel distance that sets the spacing of the spawns.
        distanceToEvent = 35f;
        tether = true;
        tetherDirection = 1;
        tetherDistance = 1f;
        tetherGrowthRate = 85f;
        tetherMoveTangent = true;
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
        // Each spawn draws its own random integer between 1 and 3 for the ParticleParams.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
