/*
 * Defines a fast fire bolt with a damageMod of 7, a pink trail, a dust impact and a hit shake of
 * 5. Its death trigger throws twelve orangeExplode fragments in a full ring.
 */
using UnityEngine;

public class BulletPropPlayerExplosionOnDeath : BulletProp
{
    public BulletPropPlayerExplosionOnDeath() : base(ANIM.Bullets_bullet_oblong, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotateToVelocity = true;
        damageMod = 7f;
        moveSpeed = 250f;
        lifetime = 1f;
        doDeathTrigger = true;
        impactParticleOffsetY = -19f;
        isTypeFire = true;
        doEntityCollisions = true;
        trailParticle = PARTICLE_TYPE.BLOCK_PINK_3x3;
        impactParticle = PARTICLE_TYPE.DUST_POOF;
        screenShakeOnHitMagnitude = 5f;
        bounceHit = false;
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        float angleStep = 360f;
        float angle = 0f;
        angle = 0f;
        angleStep = 30f;
        // The 30-degree step is added before each shot, so the twelve fragments go out at 30, 60
        // and so on up to 360 degrees, covering the whole circle evenly.
        for (int i = 0; i < 12; i++)
        {
            angle += angleStep;
            // The fragments keep the bolt's target but get a damageMod of 1 instead of the bolt's
            // own.
            _fireBulletAngle(pBullet, ConstantsBullet.orangeExplode, angle, 0f, 0f, pBullet.info.target, 1f, -1f, null);
        }
    }
}
