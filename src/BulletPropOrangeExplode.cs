/*
 * Sets up a short-lived small bullet that deals 30 damage, with moveSpeed 125, moveSpeedRange 100,
 * rotationRange 360 and immunityCount 5. BulletPropOrangeExplodeLongRange builds on it.
 */
using UnityEngine;

public class BulletPropOrangeExplode : BulletProp
{
    public BulletPropOrangeExplode() : base(ANIM.Bullets_bullet_small_idle, ANIM.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE, PARTICLE_TYPE.NONE)
    {
        lifetime = 0.65f;
        rotationSpeed = 300f;
        damage = 30f;
        moveSpeed = 125f;
        moveSpeedRange = 100f;
        rotationRange = 360f;
        immunityCount = 5;
    }
}
