/*
 * Sets up a seeking dagger at speed 300 with loose tracking at 40, an animeMissileDelay of 0.3 and
 * an animeMissileRandomAngle of 180. It uses PINK_SQUARE_SMALL at a trail rate of 0.1 and has a
 * BulletPropPlayerMortarExplode as its deathProp.
 */
using UnityEngine;

public class BulletPropPlayerMissile : BulletProp
{
    public BulletPropPlayerMissile() : base(ANIM.Bullets_bullet_dagger, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.PINK_SQUARE_SMALL, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 0f;
        doEntityCollisions = true;
        doDeathTrigger = true;
        moveSpeed = 300f;
        lifetime = 1.5f;
        radius = 7f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        trailParticleRate = 0.1f;
        seekTarget = true;
        looseTracking = true;
        looseTrackingSpeed = 40f;
        animeMissileDelay = 0.3f;
        animeMissileRandomAngle = 180f;
        lockInitialTargetPos = true;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerMortarExplode();
    }

    /// <summary>
    /// The override has an empty body, so no code from this class runs when the death trigger
    /// fires.
    /// </summary>
    public override void runDeathTrigger(Bullet pBullet)
    {
    }
}
