/*
 * Defines a slime bubble variant that spawns TANK_TRAIL_SLIME with a green splat every 25 of
 * travel. It moves at 140 for a lifetime of 2 and, unlike BulletPropSpawnTrailSlimePool, dies on
 * entity contact.
 */
using UnityEngine;

public class BulletPropSpawnTrailSlimePoolNoGaps : BulletProp
{
    public BulletPropSpawnTrailSlimePoolNoGaps() : base(ANIM.Bullets_bullet_bubble_big_idle, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 140f;
        lifetime = 2f;
        damage = 1f;
        doDieOnEntityCollision = true;
        doDistanceTrigger = true;
        distanceToEvent = 25f;
        // Gap randomization is off, and both the spawn count before a gap and the gap length are
        // set to 0.
        randomizeDistanceGapPosition = false;
        distanceSpawnCountBeforeGap = 0;
        distanceGapLength = 0f;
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
        // Each spawn draws a new random integer between 1 and 3 for the ParticleParams.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
