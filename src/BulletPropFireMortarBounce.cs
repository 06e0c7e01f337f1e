/*
 * Defines the first stage of a two-stage mortar. Its flight settings match BulletPropFireMortar,
 * but it has no override sound and it holds a BulletPropFireMortar as its deathProp. Its own
 * runDeathTrigger spawns an EXPLODING_X enemy 15 units along y from where it ends.
 */
using UnityEngine;

public class BulletPropFireMortarBounce : BulletProp
{
    public BulletPropFireMortarBounce() : base(ANIM.Bullets_bullet_skull, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 400f;
        rotationRange = 400f;
        useLifetimeAsSpeed = true;
        lifetime = 0.8f;
        radius = 20f;
        rotationOffset = 0f;
        doEntityCollisions = false;
        doDeathTrigger = true;
        lobHeight = -50f;
        seekTarget = true;
        looseTracking = false;
        lockInitialTargetPos = true;
        blindFireRange = 90f;
        blindFireRandomVariance = 0f;
        spawnTelegraphParticle = true;
        hasShadow = true;
        doDeathTrigger = true;
        // Creating this prop constructs a BulletPropFireMortar, which in turn constructs a
        // BulletPropPlayerMortarExplode.
        deathProp = new BulletPropFireMortar();
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        ConstantsEvent instance = ConstantsEvent.instance;
        ENEMY_TYPE pEnemyType = ENEMY_TYPE.EXPLODING_X;
        float pX = pBullet.pos.x;
        float pY = pBullet.pos.y + 15f;
        PARTICLE_TYPE pParticleType = PARTICLE_TYPE.NONE;
        bool pDoParticleEvent = false;
        bool pPreEmptive = false;
        // The random integer passed into ParticleParams is drawn again on every death.
        ParticleParams b = new ParticleParams(float.NegativeInfinity, SolterexCloud.instance.random.getRandomInt(1, 3, string.Empty), 0f, 0f, 0f, 0f);
        instance.spawnEnemyUnsafe(pEnemyType, pX, pY, pParticleType, pDoParticleEvent, pPreEmptive, b, string.Empty);
    }
}
