/*
 * Sets up the last fire-burst stage, with a radius of 15. Unlike the first two stages it sets
 * neither doDeathTrigger nor deathProp, so the chain of constructed props ends here.
 */
using UnityEngine;

public class BulletPropPlayerFireCrash3 : BulletProp
{
    public BulletPropPlayerFireCrash3() : base(ANIM.NONE, ANIM.Bullets_bullet_fire_idle, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        rotationSpeed = 0f;
        doEntityCollisions = true;
        doDieOnEntityCollision = false;
        moveSpeed = 10f;
        lifetime = 0.11f;
        radius = 15f;
        spawnDistance = 25f;
        useOffset = false;
        isTypeFire = true;
        doPulseDamage = true;
        dotPulseTime = 0.2f;
        randomizeDeathRotation = false;
        randomFlipXScale = true;
    }
}
