/*
 * Uses the same values as BulletPropOrangeExplode, except that immunityCount is 3 instead of 5,
 * and it adds a status.
 */
using UnityEngine;

public class BulletPropOrangeExplodeKnockback : BulletProp
{
    public BulletPropOrangeExplodeKnockback() : base(ANIM.Bullets_bullet_small_idle, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        lifetime = 0.65f;
        rotationSpeed = 300f;
        damage = 30f;
        moveSpeed = 125f;
        moveSpeedRange = 100f;
        rotationRange = 360f;
        immunityCount = 3;
        // The array holds one KNOCKBACK entry. Its StatusBase arguments match those of
        // BulletPropPlayerKnockback except for 0.15 in place of 0.06.
        statusInfos = new StatusBase[]
        {
            new StatusBase(STATUS_TYPE.KNOCKBACK, 0.01f, 3f, DEATH_PROC.NONE, 0.15f, 0f, 0.5f, false)
        };
    }
}
