/*
 * Sets up a greataxe-sprite bullet at speed 200 for one second that applies KNOCKBACK. Its
 * StatusBase differs from BulletPropOrangeExplodeKnockback only in 0.06 in place of 0.15.
 */
using UnityEngine;

public class BulletPropPlayerKnockback : BulletProp
{
    public BulletPropPlayerKnockback() : base(ANIM.Bullets_bullet_greataxe_grek, ANIM.Bullets_bullet_black_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 200f;
        rotateToVelocity = true;
        rotationOffset = 0f;
        lifetime = 1f;
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.KNOCKBACK, 0.01f, 3f, DEATH_PROC.NONE, 0.06f, 0f, 0.5f, false)
        };
    }
}
