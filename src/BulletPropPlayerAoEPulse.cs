/*
 * Sets up a nearly stationary bullet with a radius of 50 and a lifetime of 0.1. It has entity
 * collisions on and doDieOnEntityCollision off.
 */
using UnityEngine;

public class BulletPropPlayerAoEPulse : BulletProp
{
    public BulletPropPlayerAoEPulse() : base(ANIM.Bullets_bullet_black_idle, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 1f;
        lifetime = 0.1f;
        radius = 50f;
        doEntityCollisions = true;
        doDieOnEntityCollision = false;
    }
}
