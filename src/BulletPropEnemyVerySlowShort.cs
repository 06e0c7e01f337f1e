/*
 * Sets up a small enemy bullet that moves at speed 30 for a lifetime of 5, with no particle
 * effects.
 */
using UnityEngine;

public class BulletPropEnemyVerySlowShort : BulletProp
{
    public BulletPropEnemyVerySlowShort() : base(ANIM.Bullets_bullet_small_idle, ANIM.Bullets_bullet_small_die, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 30f;
        lifetime = 5f;
    }
}
