/*
 * Keeps every BulletPropSpawnTrailSlimePool setting through the implicit base constructor but
 * spawns ENEMY_WX_HAZARD_SLIME_POOL 35 along y. It passes a fixed 1 instead of a random integer.
 */
using UnityEngine;

public class BulletPropSpawnTrailSlimePoolInsanity : BulletPropSpawnTrailSlimePool
{
    public override void runDistanceTrigger(Bullet pBullet)
    {
        ConstantsEvent.instance.spawnEnemyUnsafe(ENEMY_TYPE.ENEMY_WX_HAZARD_SLIME_POOL, pBullet.pos.x, pBullet.pos.y + 35f, PARTICLE_TYPE.GREEN_SLIME_SPLAT, false, false, new ParticleParams(float.NegativeInfinity, 1, 0f, 0f, 0f, 0f), string.Empty);
    }
}
