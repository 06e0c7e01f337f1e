/*
 * Defines a slime bubble that deals 1 damage with doDieOnEntityCollision off and spawns
 * TANK_TRAIL_SLIME with a green splat as it travels. Its trail is split into runs separated by
 * gaps. BulletPropSpawnTrailSlimePoolInsanity inherits these settings and replaces only the spawn.
 */
using UnityEngine;

public class BulletPropSpawnTrailSlimePool : BulletProp
{
    public BulletPropSpawnTrailSlimePool() : base(ANIM.Bullets_bullet_bubble_big_idle, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 160f;
        lifetime = 2.3f;
        damage = 1f;
        doDieOnEntityCollision = false;
        doDistanceTrigger = true;
        distanceToEvent = 20f;
        // The gap values are 6 spawns, 20 apart, before each gap of length 72, and
        // randomizeDistanceGapPosition is on.
        randomizeDistanceGapPosition = true;
        distanceSpawnCountBeforeGap = 6;
        distanceGapLength = 72f;
    }

    public override void runDistanceTrigger(Bullet pBullet)
    {
        ConstantsEvent instance = ConstantsEvent.instance;
        ENEMY_TYPE pEnemyType = ENEMY_TYPE.TANK_TRAIL_SLIME;
        float pX = pBullet.pos.x;
        float pY = pBullet.pos.y;
        PARTICLE_TYPE pParticleType = PARTICLE_TYPE.GREEN_SLIME_SPLAT;
        bool pDoParticleEvent = false;
        bool pPreEmptive = false;
        // Each spawn draws a new random integer between 1 and 3.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
