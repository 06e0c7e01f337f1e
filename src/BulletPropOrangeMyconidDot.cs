/*
 * Sets up a spore bullet that starts in the DIE state and moves at speed 5. It uses pulse damage
 * every 0.2 over a radius of 10, with a lifetime of -1 and a lifetimeRange of 1.
 */
using UnityEngine;

public class BulletPropOrangeMyconidDot : BulletProp
{
    public BulletPropOrangeMyconidDot() : base(ANIM.Bullets_bullet_spore, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        lifetime = -1f;
        moveSpeed = 5f;
        radius = 10f;
        lifetimeRange = 1f;
        doPulseDamage = true;
        useOffset = false;
        dotPulseTime = 0.2f;
        vectorRange = 360f;
        initState = BULLET_STATE.DIE;
    }
}
