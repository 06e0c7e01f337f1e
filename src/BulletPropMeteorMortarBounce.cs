/*
 * Defines a high-arcing meteor shell with a lob height of -200, a lifetime of 1.6 and a damageMod
 * of 2.8, aimed at a locked target position. When it dies it fires four playerFireCrash bullets in
 * a ring and shakes the screen. It also holds a BulletPropPlayerMortarExplode as its deathProp.
 */
using UnityEngine;

public class BulletPropMeteorMortarBounce : BulletProp
{
    public BulletPropMeteorMortarBounce() : base(ANIM.Bullets_bullet_meteor, ANIM.Bullets_bullet_bubble_big_death, PARTICLE_TYPE.GROUNDTARGET_CIRCLE_GREEN, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 400f;
        rotationRange = 400f;
        useLifetimeAsSpeed = true;
        lifetime = 1.6f;
        radius = 20f;
        damageMod = 2.8f;
        rotationOffset = 0f;
        doEntityCollisions = false;
        doDeathTrigger = true;
        lobHeight = -200f;
        seekTarget = true;
        looseTracking = false;
        lockInitialTargetPos = true;
        blindFireRange = 40f;
        blindFireRandomVariance = 0f;
        spawnTelegraphParticle = true;
        hasShadow = true;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerMortarExplode();
    }

    public override void runDeathTrigger(Bullet pBullet)
    {
        float bulletCount = 4f;
        BulletProp playerFireCrash = ConstantsBullet.playerFireCrash;
        // 360 / 4 gives steps of 90 degrees, so the shots go at about 90, 180, 270 and 360.
        float angleStep = 360f / bulletCount;
        float angle = 0f;
        for (int i = 0; i < bulletCount; i++)
        {
            angle += angleStep;
            // Each shot adds up to ±2.5 degrees of jitter to the running angle, so the fourth shot
            // can drift by as much as 10 degrees.
            angle += SolterexCloud.instance.random.getRandomFloat(-2.5f, 2.5f, string.Empty);
            _fireBulletAngle(pBullet, playerFireCrash, angle, 0f, -36f, pBullet.info.target, pBullet.info.damageMod, -1f, null);
        }
        ConstantsEvent.instance.screenShake(90f, 0.75f, 15f, 70f, true);
    }
}
