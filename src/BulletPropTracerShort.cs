/*
 * Matches BulletPropTracer's chevron bullet (speed 90, facing velocity, no entity collisions)
 * except that its lifetime is 1 instead of 2.
 */
using UnityEngine;

public class BulletPropTracerShort : BulletProp
{
    public BulletPropTracerShort()
        : base(ANIM.Bullets_bullet_chevron, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        base.moveSpeed = 90f;
        base.lifetime = 1f;
        base.rotateToVelocity = true;
        base.doEntityCollisions = false;
    }
}
