/*
 * Sets up a fast, half-second small bullet. Each instance constructs its own
 * BulletPropOrangeMyconidDot as its deathProp.
 */
using UnityEngine;

public class BulletPropOrangeMyconid : BulletProp
{
    public BulletPropOrangeMyconid() : base(ANIM.Bullets_bullet_small_idle, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        moveSpeed = 150f;
        lifetime = 0.5f;
        deathProp = new BulletPropOrangeMyconidDot();
    }
}
