/*
 * Sets up the first stage of a fire burst: an invisible pulse-damage area of radius 30 that dies
 * on entity contact. Its deathProp is BulletPropPlayerFireCrash2, whose own deathProp is
 * BulletPropPlayerFireCrash3, and the radii shrink 30, 20, 15 across the three stages.
 */
using UnityEngine;

public class BulletPropPlayerFireCrash : BulletProp
{
    public BulletPropPlayerFireCrash() : base(ANIM.Bullets_invisible, ANIM.Bullets_bullet_fire_idle, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 0f;
        doEntityCollisions = true;
        doDieOnEntityCollision = true;
        moveSpeed = 10f;
        lifetime = 0.11f;
        radius = 30f;
        spawnDistance = 25f;
        useOffset = false;
        isTypeFire = true;
        doPulseDamage = true;
        dotPulseTime = 0.2f;
        doDeathTrigger = true;
        deathProp = new BulletPropPlayerFireCrash2();
        randomizeDeathRotation = false;
        randomFlipXScale = true;
    }
}
