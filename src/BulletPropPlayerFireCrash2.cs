/*
 * Sets up the middle fire-burst stage. It has radius 20, no idle animation, doDieOnEntityCollision
 * off and BulletPropPlayerFireCrash3 as its deathProp. Both fireball props also use this stage as
 * their deathProp.
 */
using UnityEngine;

public class BulletPropPlayerFireCrash2 : BulletProp
{
    public BulletPropPlayerFireCrash2() : base(ANIM.NONE, ANIM.Bullets_bullet_fire_idle, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 0f;
        doEntityCollisions = true;
        doDieOnEntityCollision = false;
        moveSpeed = 10f;
        lifetime = 0.11f;
        radius = 20f;
        spawnDistance = 25f;
        useOffset = false;
        isTypeFire = true;
        doPulseDamage = true;
        dotPulseTime = 0.2f;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerFireCrash3();
        randomizeDeathRotation = false;
        randomFlipXScale = true;
    }
}
