/*
 * Configures a chevron bullet at speed 90 that turns to face its velocity, has a lifetime of 2 and
 * skips entity collisions.
 */
using UnityEngine;

public class BulletPropTracer : BulletProp
{
    public BulletPropTracer()
        : base(ANIM.Bullets_bullet_chevron, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        base.moveSpeed = 90f;
        base.lifetime = 2f;
        base.rotateToVelocity = true;
        base.doEntityCollisions = false;
    }
}
